  /*
   * Drives an enemy shot: it takes the target of the first Enemy-tagged object's RayCastScript,
   * steps once toward it, then keeps its rigidbody moving forward until it collides. Player hits
   * send the Damage value, Friendly hits send 5 health damage and mark the friendly in range, and
   * anything else receives 0.1.
   */
  using UnityEngine;

[System.Serializable]
public class EnemyBullet : MonoBehaviour{

	public Vector3 velocity;
	public float step=1.0f;
	Transform Target;
	
	public int Damage =1;
	bool stopBullet;
	float Range;
	RayCastScript RayCastScriptRef;
	
	public void  Awake(){
	
	RayCastScriptRef  = GameObject.FindGameObjectWithTag("Enemy").GetComponent<RayCastScript>();
	}
	// Use this for initialization
	public void  Start ()
	{	
		if(RayCastScriptRef !=null )
		{
			if(RayCastScriptRef.Target!=null)
			{
				Target =   RayCastScriptRef.Target.transform;
				// This move happens once; afterwards the direction comes only from
				// transform.forward.
				transform.position = Vector3.MoveTowards(transform.position, Target.position,step*Time.deltaTime);
			}
		}
		// Bullets that hit nothing expire after ten seconds.
		Destroy(gameObject,10);
	
	}

	public void Update ()
	{
	 
		// Velocity is overwritten each frame with step units per second forward until a Friendly
		// or other hit sets stopBullet.
		if(!stopBullet)
		gameObject.rigidbody.velocity= transform.forward*step;
	}
	
	public void OnCollisionEnter(Collision other)
	{
		//Hit Player
		if(other.gameObject.tag=="Player")
		{
			Debug.LogWarning("Hitting Player");
			PlayerHealth scriptRef = other.gameObject.GetComponent<PlayerHealth>();
			scriptRef.SendMessage("Damage",Damage);
			DestroyBullet();
		}
		
		//Hit Friendly
		else if(other.gameObject.tag=="Friendly")
		{
			stopBullet=true;
			//Damage Friendly
			other.gameObject.SendMessageUpwards("HealthDamage",5, SendMessageOptions.DontRequireReceiver);
			
			//Set FriendLy on Left and on Right
			other.gameObject.SendMessageUpwards("SetInRange",true, SendMessageOptions.DontRequireReceiver);

			Destroy(gameObject);
		}
		else
		{
				
				Debug.LogWarning("Debug For Damage to Friendly Or Enemy");
				stopBullet=true;
				
				other.gameObject.SendMessageUpwards("HealthDamage",0.1f, SendMessageOptions.DontRequireReceiver);

				Destroy(gameObject);
		}
	}
	
	public virtual void DestroyBullet()
	{
		Destroy(gameObject);
	}
}
