/*
 * Swaps an on-screen button's texture while it is pressed and, on release, raises a static flag
 * chosen by btn_type: "Fire" sets WeaponScript.firePressed and "Change" sets
 * WeaponManager.changePressed.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	//------Attribute Classes---------
	public string btn_type;
	public GUITexture BtnGuiTexture;
	public Texture2D  normalBtnImage;
	public Texture2D  SelecterBtnImage;

	public void OnMouseEnter () {
		
	}
	public void OnMouseExit()
	{
		
	}
	public void OnMouseDown()
	{
		
		BtnGuiTexture.texture = SelecterBtnImage;
		
	}
	
	public void OnMouseUp()
	{
		BtnGuiTexture.texture = normalBtnImage;
		
		// The flag is raised only on release, after the normal texture is restored; any other
		// btn_type value raises no flag.
		action_perform_on_btns ();
	}
	public void action_perform_on_btns () {
		if(btn_type=="Fire") WeaponScript.firePressed = true;
		if(btn_type=="Change") WeaponManager.changePressed = true;
	}
}
