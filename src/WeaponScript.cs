using UnityEngine;

/// <summary>
/// Fires the bullet prefab from the active weapon when the fire button is pressed, and reloads when
/// a clip is spent. Zoom follows the aim button.
/// </summary>
[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponScript")]
public class WeaponScript : MonoBehaviour {

	[System.NonSerialized]
	static public bool firePressed;
	[System.NonSerialized]
	static public bool aimPressed;
	[HideInInspector]
	public bool aimed;

	public GameObject bullet;
	public float projectileSpeed = 40;
	public int bulletsPerClip = 30;
	public float reloadTime = 2;

	int bulletsLeft;
	bool reloading;
	float reloadEnds;

	public void Start ()
	{
		bulletsLeft = bulletsPerClip;
	}

	// Only the active weapon runs Update, so it alone takes the press.
	public void Update ()
	{
		aimed = aimPressed;
		// A reload ends reloadTime after it began, even if the weapon was put away meanwhile.
		if (reloading && Time.time >= reloadEnds) { bulletsLeft = bulletsPerClip; reloading = false; }
		if (!firePressed) return;
		firePressed = false;
		if (!reloading) Shoot();
	}

	public virtual void Shoot ()
	{
		GameObject shot = (GameObject)Instantiate(bullet, transform.position, transform.rotation);
		// A Bullet moves itself; a rocket flies on its Rigidbody.
		if (shot.rigidbody) shot.rigidbody.velocity = transform.forward * projectileSpeed;
		SendMessage("Fire");
		bulletsLeft--;
		if (bulletsLeft <= 0) Reload();
	}

	public virtual void Reload ()
	{
		reloading = true;
		reloadEnds = Time.time + reloadTime;
		SendMessage("Reloading", reloadTime);
		// The zoom button shows the reload; a level without one has nothing to show.
		GamePlayZoomController zoom = (GamePlayZoomController)FindObjectOfType(typeof(GamePlayZoomController));
		if (zoom) zoom.OnReloadingAmmo();
	}
}
