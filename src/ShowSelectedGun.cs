/*
 * On each frame, reads the weapon index from the WeaponManager on the object tagged
 * "WeaponManager", then shows that weapon's texture and width on GunDisplay. An index other than
 * 0, 1 or 2 leaves the display unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowSelectedGun : MonoBehaviour
{
    private WeaponManager weaponManager;

    public GameObject GunDisplay;
    public Texture Weapon0;
    public Texture Weapon1;
    public Texture Weapon2;
    private Texture currentWeapon;
    private float fixSize;

    public virtual void Awake()
    {
        weaponManager = GameObject.FindWithTag("WeaponManager").GetComponent<WeaponManager>();
    }

    public virtual void Start()
    {
        // Screen.width is an int, so both divisions truncate before the result becomes a float.
        // For example, a 1280-pixel screen gives 1280/3 = 426, then 426/100 = 4.
        fixSize = Screen.width / 3 / 100;
    }

    public virtual void Update()
    {
        if (weaponManager.index == 0)
        {
            GunDisplay.guiTexture.texture = Weapon0;
            GunDisplay.transform.localScale = new Vector3(0.04573914f, 0.04009885f, 1.590164f);
        }
        else if (weaponManager.index == 1)
        {
            GunDisplay.guiTexture.texture = Weapon1;
            GunDisplay.transform.localScale = new Vector3(0.06198259f, 0.04009885f, 1.590164f);
        }
        else if (weaponManager.index == 2)
        {
            GunDisplay.guiTexture.texture = Weapon2;
            GunDisplay.transform.localScale = new Vector3(0.06051688f, 0.04009885f, 1.590164f);
        }
    }
    public virtual void Main() { }
}
