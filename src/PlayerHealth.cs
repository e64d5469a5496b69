/*
 * Keeps the player's health in a static float shared with other scripts and shows it each frame as
 * one of the healthBarList textures. Damage lowers health, plays the hit sound and shows blood
 * effects. Medicine restores health to an amount chosen by the PlayerLevel preference.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour {
	public GameObject healthBar;
	public Texture[] healthBarList;
	public GameObject bloodSplash;
	public bool showBloodSplash;
	public GameObject bloodScreen;
	public bool showBloodScreen;
	
	[System.NonSerialized]
	[HideInInspector]
	static public float health = 100;
	
	public AudioClip BulletShot;
	public AudioClip PlayerDieSound;
	
	
	public void Start () {
		
		
		// Until the first Update, the bar shows index 9. After that, Update picks index 10 while
		// health is 100.
		healthBar.guiTexture.texture = healthBarList[9];
		
	}
	public void Update () {
	
		if(health>0)
		{
			ChangeHealthbarImage();
			
		}
		else if(health<=0)
		{
			// Health at or below zero always shows index 0, so a negative value is never used in
			// the index division.
			healthBar.guiTexture.texture = healthBarList[0];
		}
	}
	public void ChangeHealthbarImage()
	{
		// The tens of health pick the texture: 100 gives index 10, 95 gives 9 and 9 gives 0, so the
		// array needs eleven entries.
		healthBar.guiTexture.texture = healthBarList[(int)health / 10];
		
		
	}
	public void Damage(int damageAmount)
	{
		
		
			health -= damageAmount;
			audio.clip = BulletShot;
			audio.Play();
			StartCoroutine(BloodSplash());
		
			// Below 5 the die sound plays; below 0 PlayerDie is called as well.
			if(health<5)
			{
				audio.clip = PlayerDieSound;
				audio.Play();
			}
		
			if(health<0)
			{
				PlayerDie();
			}
		
		
	}
	public void Medicine()
	{
		health = 100;
		// Level 1, and any value outside 2 to 4, including a missing key (which reads as 0), keeps
		// the 100 set above.
		if(PlayerPrefs.GetInt("PlayerLevel")==1)
		{
			health = 100;
		}
		else if (PlayerPrefs.GetInt("PlayerLevel")==2)
		{
			health = 75;
		}
		else if (PlayerPrefs.GetInt("PlayerLevel")==3)
		{
			health = 50;
		}
		else if (PlayerPrefs.GetInt("PlayerLevel")==4)
		{
			health = 25;
		}
	}
	public IEnumerator BloodSplash()
	{
		if(showBloodSplash)
		{
			bloodSplash.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			bloodSplash.SetActive(false);
		}
		// The blood screen shows only when health is a multiple of ten, so 100 minus 10 gives 90
		// and shows it, while 100 minus 5 gives 95 and does not. When showBloodSplash is on, this
		// check runs 1.5 seconds after the hit.
		if(showBloodScreen && health%10 == 0)
		{
			bloodScreen.SetActive(true);
			yield return new WaitForSeconds(.5f);
			bloodScreen.SetActive(false);
		}
		
	}
	
	public void PlayerDie()
	{
		
	}
}
