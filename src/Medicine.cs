/*
 * A trigger pickup: when the object tagged Player enters, its PlayerHealth.Medicine is called and
 * the pickup is destroyed.
 */
using UnityEngine;

public class Medicine : MonoBehaviour {

GameObject player;

	public void Start () {
		player = GameObject.FindWithTag("Player");
	}
	
	public void OnTriggerEnter (Collider other) {

		if(other.gameObject.tag == "Player")
		{
			other.gameObject.GetComponent<PlayerHealth>().Medicine();
			Destroy(gameObject);
		}
	
	}
}
