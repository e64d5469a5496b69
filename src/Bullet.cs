/*
 * Moves a fired bullet by hand and, each frame, raycasts across the distance covered so that fast
 * shots still register thin colliders. On the first hit it stops at the hit point, pushes
 * rigidbodies, spawns impact prefabs and sends damage messages chosen by tag, with a barrel branch
 * that explodes and removes the struck object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/Bullet Controller")]
public class Bullet : MonoBehaviour
{
    public GameObject Explosion;
    public AudioClip ExplosionSound;

    public int speed= 500;
    public float life= 3;
    public int damage= 20;
    public int impactForce= 10;
    public bool impactHoles= true;
    public bool doDamage;
    public List<GameObject> impactObjects;
    public GameObject enemy;
    Vector3 velocity;
    Vector3 newPos;
    Vector3 oldPos;
    bool hasHit;
	
	// Use this for initialization
	public void Start ()
    {
		enemy=GameObject.FindGameObjectWithTag("Enemy");
		
        newPos=transform.position;
        oldPos=newPos;
        // Speed is in units per second; at the default 500 and 60 frames per second the bullet
        // advances about 8.3 units per frame.
        velocity = speed*transform.forward;
        Destroy(gameObject,life);
	}
	// Update is called once per frame
	public void Update ()
    {
        // Once set, the bullet stays at the hit point until its scheduled destruction.
        if (hasHit) return;
        newPos += velocity * Time.deltaTime;
        Vector3 dir = newPos - oldPos;
        float dist = dir.magnitude;
        if (dist > 0){
            RaycastHit hit = new RaycastHit();
            // The ray spans from oldPos to the new position, so only the first collider along that
            // segment counts.
            if (Physics.Raycast(oldPos, dir, out hit, dist))
            {
                newPos = hit.point;
                hasHit = true;
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, hit.normal);

                if (hit.rigidbody) hit.rigidbody.AddForce(transform.forward * impactForce, ForceMode.Impulse);
                if (impactHoles)
                {
                    for (int i = 0; i < impactObjects.Count; i++)
                    {
                        // An impact prefab is chosen when its name equals the hit object's tag;
                        // objects named EnemyTank get none.
                        if (hit.transform.tag == impactObjects[i].name && hit.transform.name != "EnemyTank")
                            Instantiate(impactObjects[i], hit.point, rot); 
                    }

                    //Checks the Enemy Tag And the Gameobject Name
                    if (hit.transform.tag == "Enemy" && hit.transform.name != "EnemyTank")
                    {
						// This enemy damage of 50 is reached only when impactHoles is true.
						hit.transform.SendMessageUpwards("HealthDamage",50, SendMessageOptions.DontRequireReceiver);
						hit.transform.SendMessageUpwards("IsBulletHit",true, SendMessageOptions.DontRequireReceiver);
                    }
                }

                //Headshoot
                if (hit.transform.tag == "Head")
                {
                    //Send Damage Value
                    Debug.LogWarning("HeadShoot");
                    // Head hits send 100 whatever impactHoles is.
                    hit.transform.SendMessageUpwards("HealthDamage",100, SendMessageOptions.DontRequireReceiver);
                }
                

                //Barrel Set
                if (hit.collider.tag.Equals("Barrel"))
                {
                    Instantiate(Explosion, hit.point, hit.transform.rotation);
                    // The sound plays from the bullet's own audio source, so it lasts only until
                    // the bullet is destroyed a second later.
                    audio.clip = ExplosionSound;
                    audio.Play();
      
                    // A barrel hit also sends 100 damage to the first object tagged TargetEnemy,
                    // wherever it is, when there is one.
                    GameObject targetEnemy = GameObject.FindGameObjectWithTag("TargetEnemy");
                    if (targetEnemy) targetEnemy.SendMessageUpwards("HealthDamage", 100, SendMessageOptions.DontRequireReceiver);
                   
                    // A parent tagged Destroy is removed along with the barrel.
                    if(hit.collider.transform.parent && hit.collider.transform.parent.gameObject.tag.Equals("Destroy"))
                        Destroy(hit.collider.transform.parent.gameObject);

                    Destroy(hit.collider.gameObject);
                }

                Destroy(gameObject,1);
            }
        }
        // The next frame's ray starts from the position held before this move.
        oldPos = transform.position;
        transform.position = newPos; 
	}
}
