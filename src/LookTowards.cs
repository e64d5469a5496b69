using UnityEngine;

public class LookTowards : MonoBehaviour {

	public GameObject Target;
	public float RotationSpeed;

	public Quaternion _lookRotation;
	public Vector3 _direction;
	

	// Update is called once per frame
	public void Update () {

		//find the vector pointing from our position to the target
		_direction = (Target.gameObject.transform.position - transform.position).normalized;   
		
		//create the rotation we need to be in to look at the target
		_lookRotation = Quaternion.LookRotation(_direction);  
		
		//rotate us over time according to speed until we are in the required rotation
		transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);   

	}
	/// <summary>
	/// Disables this component through a lookup, so a different LookTowards on the same object
	/// would be disabled instead of this one.
	/// </summary>
	public void StopLooking(){
		 
		gameObject.GetComponent<LookTowards>().enabled = false;
		Debug.Log("Stopped");
	}
}
