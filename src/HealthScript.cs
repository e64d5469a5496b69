/*
 * Works as an on-screen medicine button. Pressing it shows the clicked texture. Releasing it
 * restores the normal texture and, when ButtonName is "Health" and uses remain, heals the player
 * and lowers the count shown in HealthText. At zero uses, Update keeps the button showing its
 * clicked texture.
 */
using UnityEngine;

[System.Serializable]
public class HealthScript : MonoBehaviour
{
	public GUITexture ButtonTextureRef;
	public string ButtonName;
	public Texture ButtonNormal;
	public Texture ButtonClicked;
	public int HealthCount;
	public PlayerHealth PlayerHealthRef;
	public GUIText HealthText;



	
	// Use this for initialization
	public virtual void Start ()
	{
		HealthText.text = HealthCount.ToString();
	}
	public virtual void  OnMouseDown ()
	{
		ButtonTextureRef.texture = ButtonClicked;
	}
	
	public virtual void  OnMouseUp ()
	{
		ButtonTextureRef.texture = ButtonNormal;
		ActionOnButtonPress();	
	}
	
	public virtual void ActionOnButtonPress()
	{
		// PlayerHealth is found on each press, under the object tagged "Player".
		PlayerHealthRef = (PlayerHealth)GameObject.FindGameObjectWithTag("Player").GetComponentInChildren(typeof(PlayerHealth));
		if( ButtonName.Equals( "Health" ) && HealthCount != 0 )
		{
			PlayerHealthRef.Medicine();
			HealthCount = HealthCount - 1;
			HealthText.text = HealthCount.ToString();
		}
	}
	public virtual void  Update (){
		if( HealthCount == 0 )
		{
			ButtonTextureRef.texture = ButtonClicked;
		}
	}
}
