using UnityEngine;

/// <summary>
/// Holds an Explosion reference; its collision handlers do nothing.
/// </summary>
[System.Serializable]
public class ExplosionHandler : MonoBehaviour
{
	public GameObject Explosion;
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
	
	}
	
	public virtual void OnTriggerEnter( Collider other)
	{
	}
	public virtual void OnCollisionEnter(object collision)
	{
	}
}
