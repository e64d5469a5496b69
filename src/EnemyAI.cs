using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public bool isChasing;
	public float seeDistance = 50;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		
		GameObject[] playerObject = GameObject.FindGameObjectsWithTag("Player");
		// With no object tagged Player there is nothing to chase.
		if(playerObject.Length == 0) return;
		GameObject player = playerObject[0];
		float distance = Vector3.Distance(player.transform.position, transform.position);
		// Exactly seeDistance counts as out of range.
		if(distance < seeDistance){
			
			isChasing = true;
		}
		else{
			
			isChasing = false;
		}
	}
}
