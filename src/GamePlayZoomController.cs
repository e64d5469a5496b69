/*
 * A toggle button that switches zoom on and off. The static zoomFlag (1 for on, 0 for off) picks
 * which texture pair is shown. Each release flips the flag and, when btn_type is "Zoom", also
 * flips WeaponScript.aimPressed. The textures are set on this object's own guiTexture.
 */
using UnityEngine;

public class GamePlayZoomController : MonoBehaviour {
	//------Attribute Classes---------
	public string btn_type;
	public GUITexture BtnGuiTexture;
	public Texture2D  onNorml;
	public Texture2D  onClick;
	
	public Texture2D  offNorml;
	public Texture2D  offClick;
	
	[System.NonSerialized]
	[HideInInspector]
	static public int zoomFlag = 1;
	
	public void Awake()
	{
		// The flag is reset to on each time the button wakes, even though it is static.
		zoomFlag = 1;
		if(zoomFlag==1)
		{
			guiTexture.texture = onNorml;
		}
		else {guiTexture.texture = offNorml;}
	}
	public void OnReloadingAmmo () {
	
		if(zoomFlag==1)
		{
			guiTexture.texture = onClick;
		}
		else {guiTexture.texture = offClick;}
	}
	
	public void OnMouseDown()
	{
		if(zoomFlag==1)
		{
			guiTexture.texture = onClick;
		}
		else {guiTexture.texture = offClick;}
	}
	
	
	public void OnMouseUp()
	{
		if(zoomFlag==0)
		{
			guiTexture.texture = onNorml;
			zoomFlag = 1;
		}
		else{
			guiTexture.texture = offNorml;
			zoomFlag = 0;
		}
		
		action_perform_on_btns ();
	}
	public void action_perform_on_btns () {
		if(btn_type=="Zoom") WeaponScript.aimPressed = !WeaponScript.aimPressed;
		
	}
	
	/// <summary>
	/// This sets the button back to on without touching aimPressed.
	/// </summary>
	public void ZoomButtonController () {
		if(zoomFlag==0)
		{
			guiTexture.texture = onNorml;
			zoomFlag = 1;
		}
	}
}
