/*
 * Runs a friendly unit's combat loop. When allowed to shoot, it fires at the ray-cast component's
 * TargetEnemy every ShootingRate seconds and counts its shots. After 13 shots it plays a reload
 * sound and animation, then waits one second before firing again. Health falls through the
 * HealthDamage coroutine. At zero health, or when IsFriendlyDied is set, the unit plays its death
 * sequence and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FriendlyScript : MonoBehaviour
{
	public GameObject MuzzleFlash;
	public GameObject BulletFirePoint;
	public GameObject BloodSplash;
	public GameObject EnemyBullet;
	public int ShootingRate = 1;
	public bool IsFriendlyDied;
	public RayCastScriptFriendly RayCastFriendlyScriptRef;
	public AnimationControllerFriendly AnimationController;
	public AudioClip FireSoud;
	public AudioClip HitSoud;
	public AudioClip ReloadingSound;
	public AudioClip FriendlyDiedSound;
	
	[HideInInspector]
	public float FriendlyHealth = 100;
	[HideInInspector]
	private float EllapsedTime;
	private bool IsShootingAvailable;
	private int BulletsFired;
	private bool IsReloading;
	
	#region Private Functions In this script
	
	// Use this for initialization
	public virtual void  Start ()
	{
	
	}
	
	public virtual void  SetShootingAvailable( bool Available )
	{
		IsShootingAvailable = Available;
	}
	// Update is called once per frame
	public virtual void  Update ()
	{
		if( IsFriendlyDied || FriendlyHealth <=0 )
		{	
			StartCoroutine(FriendlyDied());
		}
		else if (IsShootingAvailable)
		{
			// Shots are counted only when a target exists. Firing goes on while the count is 0
			// through 12, so the 13th shot makes it 13 and starts the reload.
			if( BulletsFired <= 12 )
				StartShooting();
			else if( BulletsFired >=12 && !IsReloading )
			{
				// Starts once; the reload sound and timer run until WaitForAnimation ends.
				IsReloading = true;
				this.audio.clip = ReloadingSound;
				this.audio.Play();
				AnimationController.SetAnimCurrentStatus ("Reloading");
				StartCoroutine(WaitForAnimation());
			}			
		}
	}
	
	public virtual void StartShooting()
	{
		EllapsedTime = EllapsedTime - Time.deltaTime;
		if( EllapsedTime < 0 )
		{
			StartCoroutine(FireBullet());
			EllapsedTime = ShootingRate;
		}
	}
	
	
	public virtual IEnumerator FireBullet()
	{
		if( RayCastFriendlyScriptRef.TargetEnemy != null )
		{
			// Counted here, so a call with no target does not use up the magazine.
			BulletsFired = BulletsFired + 1;
			AnimationController.SetAnimCurrentStatus ("Firing");
			MuzzleFlash.SetActive( true );
			Instantiate( EnemyBullet,BulletFirePoint.transform.position + ( RayCastFriendlyScriptRef.TargetEnemy.transform.position - BulletFirePoint.transform.position).normalized ,BulletFirePoint.transform.rotation);
			this.audio.clip = FireSoud;
			this.audio.Play();
			yield return new WaitForSeconds( .25f );
			MuzzleFlash.SetActive( false );
		}
		
	}
	
	/// <summary>
	/// HealthDamage is an iterator, so none of its body runs unless it is started as a coroutine.
	/// </summary>
	public virtual IEnumerator HealthDamage(int DamageAmount)
	{
		// At exactly 50 health, the hit sound plays and the damage is applied 1 s later.
		if( FriendlyHealth == 50 )
		{
			this.audio.clip = HitSoud;
			this.audio.Play();
			yield return new WaitForSeconds(1);
		}
		FriendlyHealth =  FriendlyHealth - DamageAmount;
		// Only an exact 0 plays the death sound; two hits of 50 from 100 do, but three of 40 do
		// not.
		if( FriendlyHealth == 0 )
		{
			this.audio.clip = FriendlyDiedSound;
			this.audio.Play();
		}
	}
	
	
	#endregion
	
	#region Specific Friendly Functions
	public virtual IEnumerator FriendlyDied()
	{
		AnimationController.SetAnimCurrentStatus( "Died" );
		if( BloodSplash != null )
		{
			BloodSplash.SetActive( true );
			// With BloodSplash, the body stays 2.5 s; without it, destruction is scheduled 2 s
			// out.
			yield return new WaitForSeconds( 2.5f );
			BloodSplash.SetActive( false );
			Destroy( transform.gameObject );
		}
		else
			Destroy( transform.gameObject ,2);
	}
	
	public virtual IEnumerator WaitForAnimation()
	{
		yield return new WaitForSeconds(1);
		BulletsFired = 0;
		IsReloading = false;
	}
	
	
	#endregion
	public virtual void SetShootingRate( int Value )
	{
		// A new rate applies once the current countdown has run out.
		ShootingRate = Value;
	}
}
