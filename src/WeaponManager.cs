using UnityEngine;

/// <summary>
/// Keeps only the selected weapon active; the change button moves to the next one.
/// </summary>
[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponManager")]
public class WeaponManager : MonoBehaviour {

	[System.NonSerialized]
	static public bool changePressed;
	[HideInInspector]
	public int index;
	public GameObject[] weapons;

	public void Start ()
	{
		SelectWeapon();
	}

	public void Update ()
	{
		if (!changePressed) return;
		changePressed = false;
		weapons[index].SendMessage("takeOut");
		// After the last weapon the index wraps to 0.
		index = (index + 1) % weapons.Length;
		SelectWeapon();
		weapons[index].SendMessage("takeIn");
	}

	public virtual void SelectWeapon ()
	{
		for (int i = 0; i < weapons.Length; i++)
			weapons[i].SetActive(i == index);
	}
}
