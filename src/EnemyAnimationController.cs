/*
 * Plays an enemy's animation clips for the "Idle", "Firing" and "Dying" states, which are mapped
 * to clip names set in the Inspector. Enemies with isMoving set also play moveTo and moveBack
 * clips and step toward or away from fixed positions.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnimationController : MonoBehaviour {

	public Animation anim;
	
	public bool isOnStart;
	
	public string before;
	public string idle;
	public string firing;
	public string dying;
	
	
	
	public bool isMoving;
	public string moveTo;
	public string moveBack;
	
	public Vector3 intialPosition;
	public Vector3 targetPosition;
	public string enemyState = "Idle";
	
	bool hasMove;
	bool stopMoving;
	
	public void Awake () {
		
	}
	public void Start () {

			anim = GetComponent<Animation>();

		if(isOnStart)
		{
			// The intro clip plays once, and later Idle requests are ignored while isOnStart is
			// set.
			anim[before].wrapMode = WrapMode.Once;
			anim.Play(before);
		}
		else{
			anim.Play(idle);	
		}
	}
	public void setAnimation (string animationName) {
		enemyState = animationName;
	}
	
	//very important function for enemy manipulation
	public IEnumerator EnemyStateController (string animName) {

		if(!isMoving){
			if(animName == "Idle"){
				
				if(!isOnStart)
				anim.Play(idle);
				
			}else if(animName == "Firing"){
				
				anim.Play (firing);
				
			}else if(animName == "Dying"){
				
				anim.Play (dying);
				
			}
		}else{
			//IF HAVE TO MOVE
			//usualy these enemies do usualy stays
			//on animation Idle
			
			if(animName == "Idle"){
				if(!isOnStart)
				//if has move back to original position first
				if(hasMove){
					
					anim.Play(moveBack);
					// A single Lerp call moves only part of the way: at a deltaTime of 0.02, t is
					// 0.03, which covers 3% of the gap to intialPosition.
					transform.position  = Vector3.Lerp(transform.position, intialPosition, Time.deltaTime *1.5f);
					yield return new WaitForSeconds(2);
					anim.Play(idle);
					hasMove = false;
					stopMoving = false;	
					
				}
				else{
					anim.Play(idle);		
					stopMoving = false;	
					
				}
			}else if(animName == "Firing"){
				//on Firing
				if(!stopMoving){
					anim.Play(moveTo);
					// The first Firing request walks forward. After 2.2 seconds stopMoving is set,
					// so later Firing requests only play the firing clip until an Idle request
					// clears it.
					transform.position  = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime *1.5f);
					
					
					// hasMove tells the next Idle request to play moveBack before idle.
					hasMove = true;
					
					yield return new WaitForSeconds(2.2f);
					stopMoving = true;
				}else{
					anim.Play(firing);
				}
				
			}else if(animName == "Dying"){
				anim.Play (dying);
				
			}
		
		}
		
		
	}
}
