/*
 * Keeps a rigidbody projectile facing along its velocity each physics step and blows it up through
 * Kill, on first collision or, when destroyDelay is positive, after that delay; with no delay,
 * timeOut caps its flight. Kill spawns the explosion, stops child particles, detaches children so
 * they outlive it, and destroys itself and objectsToDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class Projectile : MonoBehaviour 
{
	public GameObject explosion;
	public float destroyDelay;
	public float timeOut= 3f;
	public GameObject[] objectsToDestroy;
	public ContactPoint contact;
	Quaternion rotation;

   public void Start()
   {
		if (destroyDelay <= 0)
			Invoke ("Kill", timeOut);
		else
			Invoke ("Kill", destroyDelay);
	}
	
	public void FixedUpdate()
	{
		transform.rotation = Quaternion.LookRotation(rigidbody.velocity);
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		NotifyEnemy (collision);
		
		contact = collision.contacts[0];
		// This rotation turns the explosion's up axis to the surface normal; Kill uses it.
		rotation = Quaternion.FromToRotation(Vector3.up,contact.normal);

		if (destroyDelay <= 0)
			Kill ();			
	}

	public virtual void NotifyEnemy(Collision collision)
	{
		collision.transform.SendMessageUpwards("ApplyAnimation", "Dying", SendMessageOptions.DontRequireReceiver);
		collision.transform.SendMessageUpwards("EnemyDied", false, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Kill()
	{
		Instantiate (explosion, transform.position, rotation);

		ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren (typeof(ParticleEmitter));
		if (emitter) emitter.emit = false;
		transform.DetachChildren ();

		Destroy (gameObject);
		if (objectsToDestroy.Length > 0)
		{
			for (int i = 0; i < objectsToDestroy.Length; i++) 
			{
				Destroy(objectsToDestroy[i]);
			}
		}
	}
}
