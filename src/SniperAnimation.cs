using UnityEngine;

[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/SniperAnimation")]
public class SniperAnimation : MonoBehaviour {

	public string Idle = "Idle";
	public string ReloadBegin = "Reload_1_3";
	public string ReloadMiddle = "Reload_2_3";
	public string ReloadEnd = "Reload_3_3";
	public string Shoot = "Fire";
	public string TakeIn = "TakeIn";
	public string TakeOut = "TakeOut";
	public float FireAnimationSpeed = 1;
	public float TakeInOutSpeed = 1;
	public float ReloadMiddleRepeat = 4;
	
	string PlayThis;
	
	FPScontroller motor;
	GameObject player;

  public void Awake()
  {
		animation.Play(Idle);
		// Every clip plays once. The reload is built as a queued chain instead of a loop.
		animation[Idle].wrapMode = WrapMode.Once;
		animation[ReloadBegin].wrapMode = WrapMode.Once;
		animation[ReloadMiddle].wrapMode = WrapMode.Once;
		animation[ReloadEnd].wrapMode = WrapMode.Once;
		animation[Shoot].wrapMode = WrapMode.Once;
		animation[TakeIn].wrapMode = WrapMode.Once;
		animation[TakeOut].wrapMode = WrapMode.Once;
	}


	public virtual void Fire ()
	{
		animation.Rewind(Shoot);
		animation[Shoot].speed = FireAnimationSpeed;
		animation.Play(Shoot);
	}
	
	public virtual void Reloading (float reloadTime)
	{
		//the sum of all anims lenghts
		float length = animation [ReloadBegin].clip.length 
					   + animation [ReloadMiddle].clip.length * ReloadMiddleRepeat 
					   + animation [ReloadEnd].clip.length;
		
		AnimationState state = animation.CrossFadeQueued(ReloadBegin);
		// Example: clips of 1 s, 0.5 s and 1 s with 4 repeats give a length of 4. With reloadTime
		// 2, every clip runs at speed 2, so the chain lasts reloadTime.
		state.speed = length / reloadTime;
		
		//you can change the length of ReloadRepeat by changing ReloadMiddle speed
		for(int u=0; u < ReloadMiddleRepeat; u++)
		{
			AnimationState middlestate = animation.CrossFadeQueued(ReloadMiddle);
			middlestate.speed = length/reloadTime;
		}
		
		AnimationState endstate = animation.CrossFadeQueued(ReloadEnd);
		endstate.speed = length / reloadTime;
	}
	
	public virtual void takeIn()
	{
		animation.Rewind(TakeIn);
		animation[TakeIn].speed = TakeInOutSpeed;
		// Rewind together with time 0 makes the clip restart from its first frame even if it is
		// still playing.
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
