/*
 * Plays a weapon's idle, fire, reload, take-in and take-out clips by their configurable names on
 * its Animation component, restarting each from the beginning when called.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponAnimation")]
public class WeaponAnimation : MonoBehaviour {

	public string Idle = "Idle";
	public string Reload = "Reload";
	public string Shoot = "Fire";
	public string TakeIn = "TakeIn";
	public string TakeOut = "TakeOut";
	public float FireAnimationSpeed = 1;
	public float TakeInOutSpeed = 1;

	string PlayThis;
	
	FPScontroller motor;
	GameObject player;

    public void Awake()
    {
        	animation.Play(Idle);
		// Clips default to playing once instead of looping.
		animation.wrapMode = WrapMode.Once;
	}
	public virtual void Fire ()
	{
		animation.Rewind(Shoot);
		animation[Shoot].speed = FireAnimationSpeed;
		animation.Play(Shoot);
	}
	
	public virtual void Reloading (float reloadTime)
	{
		animation.Stop(Reload);
		// Speed stretches the clip to fit the reload; a 2 second clip with reloadTime 1 plays at
		// speed 2.
		animation[Reload].speed = animation[Reload].clip.length / reloadTime;
		animation.Rewind(Reload);
		animation.Play(Reload);
	}
	
	public virtual void takeIn()
	{
		animation.Rewind(TakeIn);
		// Take-in and take-out share TakeInOutSpeed.
		animation[TakeIn].speed = TakeInOutSpeed;
		animation[TakeIn].time = 0;
		animation.Play(TakeIn);
	}
	
	public virtual void takeOut()
	{
		animation.Rewind(TakeOut);
		animation[TakeOut].speed = TakeInOutSpeed;
		animation[TakeOut].time = 0;
		animation.Play(TakeOut);
	}
}
