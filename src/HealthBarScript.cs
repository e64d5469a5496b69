/*
 * Tracks a separate health value; once it reaches zero, Update marks the EnemyScript on the same
 * object as died.
 */
using UnityEngine;

[System.Serializable]
public class HealthBarScript : MonoBehaviour
{
	[HideInInspector]
	public float EnemyHealth = 100;
	
	public  virtual void  Start (){}
	
	public virtual void  Update (){
		if(EnemyHealth <= 0)
			gameObject.GetComponent<EnemyScript>().IsEnemyDied=true;
	}
	public virtual void HealthDamage( int DamageAmount )
	{
		EnemyHealth = EnemyHealth - DamageAmount;
	}
}
