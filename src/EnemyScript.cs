/*
 * Runs one enemy's combat loop. While it is alive and shooting has been switched on from outside,
 * it counts down a timer and fires a bullet toward the target that the ray-cast component reports.
 * When health reaches zero or the died flag is set, it plays the death sequence and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyScript : MonoBehaviour
{
	public GameObject EnemyBullet;
	public int ShootingRate = 1;
	
	private float EllapsedTime;
	public AnimationControllerScript AnimationController;
	public RayCastScript RayCastEnemyScriptRef;
	public GameObject MuzzleFlash;
	public GameObject BulletFirePoint;
	public GameObject BloodSplash;
	public AudioClip FireSoud;
	public GameObject HeadShoot;
	
	[HideInInspector]
	public float EnemyHealth = 100;
	[HideInInspector]
	public bool IsEnemyDied = false;
	private bool IsShootingAvailable;
	
	#region Private Functions In this script
	
	// Use this for initialization
	public virtual void  Start ()
	{
	
	}
	
	public virtual void  Update ()
	{
		// Death is checked before shooting, so once health is zero no new shot is started from
		// here.
		if( IsEnemyDied || EnemyHealth <=0 )
			StartCoroutine(EnemyDied());
		
		else if (IsShootingAvailable)
			StartShooting();
	}
	
	
	public virtual void HealthDamage( int DamageAmount )
	{
		// Only an amount of exactly 100 shows HeadShoot; from full health that leaves 0, so death
		// follows on the next frame.
		if( DamageAmount == 100 )
		{
			HeadShoot.SetActive( true );
			HeadShoot.SendMessage("PlayHeadShootAudio");
		}
		EnemyHealth = EnemyHealth - DamageAmount;
	}
	#endregion
	
	#region Specific Enemy Functions
	public virtual IEnumerator EnemyDied()
	{
		AnimationController.SetAnimCurrentStatus( "Died" );
		
		
		// With BloodSplash, HeadShoot hides after 1 s, and the splash hides and the object is
		// destroyed after 2 s. Without it, destruction is scheduled 2 s out.
		if( BloodSplash != null )
		{
			BloodSplash.SetActive( true );
			yield return new WaitForSeconds( 1 );
			HeadShoot.SetActive(false);
			yield return new WaitForSeconds(1);
			BloodSplash.SetActive( false );
			Destroy( transform.gameObject );
		}
		else
		{
			HeadShoot.SetActive( false );
			Destroy( transform.gameObject ,2);
		}
		
	}
	
	public virtual void SetShootingAvailable( bool Available )
	{
		IsShootingAvailable = Available;
	}
	public virtual void StartShooting()
	{
		// The countdown starts at 0, so the first frame that shooting is allowed fires at once.
		// After that, a shot comes about every ShootingRate seconds.
		EllapsedTime = EllapsedTime - Time.deltaTime;
		if( EllapsedTime < 0 )
		{
			StartCoroutine(FireBullet());
			EllapsedTime = ShootingRate;
		}
	}
	
	public virtual IEnumerator FireBullet()
	{
		// With no target nothing fires, but StartShooting has already reset the countdown.
		if( RayCastEnemyScriptRef.Target != null )
		{
			AnimationController.AnimCurrentStatus = "Firing";
			AnimationController.SetShootingAnim();
			MuzzleFlash.SetActive( true );
			// The bullet appears one unit from the fire point toward the target and keeps the fire
			// point's rotation.
			Instantiate( this.EnemyBullet,BulletFirePoint.transform.position + ( RayCastEnemyScriptRef.Target.transform.position - BulletFirePoint.transform.position).normalized,BulletFirePoint.transform.rotation);
			this.audio.clip = FireSoud;
			this.audio.Play();
			yield return new WaitForSeconds( .25f );
			MuzzleFlash.SetActive( false );
		}
		
	}
	
	#endregion
}
