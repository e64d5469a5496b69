/*
 * Each frame, if the target is within Range, this turns toward it and casts a ray. When the first
 * hit in layerMask is tagged Player, it sends Firing and shooting-on upward to the enemy. Out of
 * range, it sends Idle and shooting-off instead.
 */
using UnityEngine;
using System.Collections;

public class EnemyRaycaster : MonoBehaviour {

	public GameObject target;
	public int Range;
	/// <summary>
	/// Used as a bit mask of physics layers for the raycast.
	/// </summary>
	public int layerMask;
	public bool isRayhit;
	public RaycastHit hit,hitt;
	public float speed = 50;
	
	public void Start () {
		
	}
	
	public void Update () {
		
		
		float distance = Vector3.Distance(target.transform.position, gameObject.transform.position);
		// If the target is within range but the ray misses the player, no message is sent, so the
		// enemy keeps its last state.
		if (distance<Range) {
			transform.LookAt(target.transform);
			
			
			
			
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.LookRotation(target.transform.position - gameObject.transform.position), 3 * Time.deltaTime);
			
			
			MoveRay();
			
		}
		else {

			
			transform.SendMessageUpwards("ApplyAnimation","Idle", SendMessageOptions.DontRequireReceiver);
			transform.SendMessageUpwards("ShootingAvailable",false, SendMessageOptions.DontRequireReceiver);
		}
		
		
		
		
	}
	public void MoveRay () {
		
		Vector3 dir = target.transform.position - transform.position; 
		
		// The ray is cast up to 2000 units, separate from Range.
		if(Physics.Raycast(transform.position,dir,out hitt,2000,layerMask)){
			Debug.DrawRay(transform.position,dir);
			if (hitt.collider.gameObject.tag=="Player"){
				StartCoroutine(WaitForRayCast());
				transform.SendMessageUpwards("ApplyAnimation","Firing", SendMessageOptions.DontRequireReceiver);
				transform.SendMessageUpwards("ShootingAvailable",true, SendMessageOptions.DontRequireReceiver);
				
			}
			
			
		}
		
		
		
		
		
	}
	public IEnumerator WaitForRayCast()
	{
		
		yield return new WaitForSeconds(2);
		
	}
	
}
