/*
 * Runs one enemy: health that lasts two hits, timed shooting at the player, and death effects.
 * EnemyRaycaster sends ShootingAvailable and ApplyAnimation upward to switch it, and hits arrive
 * through EnemyDied. Update runs the fire timer only while shooting is on, the enemy is alive and
 * neither the pause flag nor the static doNothing flag is set. After the killing hit, Update
 * starts Die once, which shows the blood splash and/or spawns the tank explosion before the object
 * is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	
	/// <summary>
	/// Each hit above 50 takes 50, so 100 becomes 50 on the first hit and the second hit kills.
	/// </summary>
	int EnemyHealth = 100;
	bool isEnemyAlive = true;
	[HideInInspector]
	public bool isShootingAvailable;
	public int shootingRate = 1;
	float time;
	public float dieInTime;
	
	[HideInInspector]
	public Transform playerPosition;
	public Sprite[] SpriteImage;
	public GameObject EnemyHealthBar;
	
	[System.NonSerialized]
	public static bool doNothing = false;
	
	//Attributes
	public GameObject bullet;
	public AudioClip DieSound;
	public AudioClip fireSound;
	public AudioClip BulletHitSound;
	
	public GameObject Muzzle;
	[HideInInspector]
	public EnemyAnimationController animController;
	
	//screen blood if tank dies
	public GameObject bloodSplash;
	public GameObject tankExplsoion;
	bool CallDie;
	public void Awake () {
		
		animController= GetComponent<EnemyAnimationController>();
	}
	
	public void Start () {
		
		// The countdown starts at shootingRate seconds, so the first shot comes one full interval
		// after shooting is turned on.
		time = shootingRate;
		if (!playerPosition)
			playerPosition = GameObject.FindWithTag ("Player").transform;
	}
	
	public void Update () {
		
		if(!PauseTextureontroller.Pause && !doNothing){
			
			if(isShootingAvailable && isEnemyAlive)
			{
				//for default attack
				Shooting();
			}
		} 

		// This check runs every frame while health stays at exactly 50, the value left after the
		// first hit.
		if(EnemyHealth == 50){
			
			EnemyHealthBar.GetComponent<SpriteRenderer>().sprite = SpriteImage[0];
		}
		// Die clears CallDie at its start, so it begins only once even though this check runs
		// every frame.
		if(!isEnemyAlive && CallDie){
			StartCoroutine(Die());
		}
		
	}
	public void ApplyAnimation (string val) {
		
		if(isEnemyAlive && animController!=null){
			
			StartCoroutine(animController.EnemyStateController(val));
			
		}
	}
	public void ShootingAvailable (bool val) {
		
		isShootingAvailable = val;
		
	}
	public void EnemyDied (bool val) {
		
		if(EnemyHealth>50){
			//play small animation
			if(bloodSplash!=null){
			StartCoroutine(BloodSplash());
				
			}
			audio.clip = BulletHitSound;
			audio.Play();
			EnemyHealth -= 50;
		}
		else{
			
			audio.clip = DieSound;
			audio.Play();
			EnemyHealthBar.GetComponent<SpriteRenderer>().sprite = null;
			EnemyHealth = 0;
			ApplyAnimation ("Dying");
			
			// Die is triggered on the next Update only if val is false.
			isEnemyAlive = val;
			CallDie = true;
			
			
			
			
			
			
		}
	}
	
	public void Shooting () {
		time -= Time.deltaTime;
		
		// Once the timer drops below zero it is reset to shootingRate, giving one shot per
		// interval, for example one per second when shootingRate is 1.
		if (time < 0) {
			StartCoroutine(FireBullet());
			time = shootingRate;
		}
	}
	public IEnumerator FireBullet () {
		
		Transform RayPoint = gameObject.transform.FindChild ("RayPoint");
		
		// The bullet appears one unit from RayPoint along the direction to the player, with
		// RayPoint's rotation.
		Instantiate (bullet,RayPoint.position + (playerPosition.position - RayPoint.position).normalized, RayPoint.rotation);
		
		audio.clip = fireSound;
		audio.Play();
		Muzzle.SetActive(true);
		yield return new WaitForSeconds(.25f);
		Muzzle.SetActive(false);
		
	}
	public IEnumerator Die () {
		
		CallDie = false;
		
		
		//the screen blood splash
		if(bloodSplash!=null){
			
			StartCoroutine(BloodSplash());
			yield return new WaitForSeconds(1);
			Destroy(gameObject,dieInTime);
			
			
		}
		if(tankExplsoion!=null){
			
			ExplodeTank();
			
			
		}
		Destroy(gameObject,dieInTime);
		
		
		
		
		//-------destroy the enemyBullet that have been created including the physics------
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Enemybullet");
		// Every object tagged Enemybullet in the scene is destroyed, not only bullets fired by
		// this enemy.
		foreach(GameObject go in gameObjects){
			
			Destroy(go);
		}
	}
	public IEnumerator BloodSplash () {
		// If the splash is already showing, it is only hidden after the wait and is not shown
		// again.
		if(bloodSplash.active){
			yield return new WaitForSeconds(.5f);
			bloodSplash.SetActive(false);
		}else{
			bloodSplash.SetActive(true);
			yield return new WaitForSeconds(.5f);
			bloodSplash.SetActive(false);
			
		}
	}
	
	public void ExplodeTank () {
		
		Instantiate(tankExplsoion, transform.position, transform.rotation);
		
		//change the tank tag
		gameObject.tag = string.Empty;
		//dctivate tank mechanism
		gameObject.GetComponent<Enemy>().enabled = false;
		// A TankDestroyed component on this object and a LookTowards in its children are needed
		// here.
		gameObject.GetComponent<TankDestroyed>().ChangeMaterial();
		
		LookTowards script = (LookTowards)gameObject.GetComponentInChildren(typeof(LookTowards));
		script.StopLooking();
		
	}
}
