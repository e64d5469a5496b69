/*
 * Destroys its object lifeTime seconds after waking, two by default.
 */
using UnityEngine;

[System.Serializable]
public class WaitForDestroy : MonoBehaviour 
{
	public float lifeTime= 2f;	
	
	public void Awake () 
	{
        Destroy(gameObject, lifeTime);
    }
}
