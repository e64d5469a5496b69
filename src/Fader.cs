/*
 * Fades a full-screen GUITexture from its starting colour to clear when the scene starts, then
 * hides it. EndScene shows it again and steps it toward black.
 */
using UnityEngine;

[System.Serializable]
public class Fader : MonoBehaviour
{
	public float fadeSpeed = 1.5f;
	private bool sceneStarting = true;
	
	public virtual void  Awake ()
	{
		guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	}
	
	
	public virtual void  Update ()
	{
		if( sceneStarting )
			StartScene();
	}
	
	public virtual void FadeToClear()
	{
		// Each call closes a fraction of the gap; at 60 fps with fadeSpeed 1.5 that is about 1.1%.
		guiTexture.color = Color.Lerp( guiTexture.color , Color.clear , Time.deltaTime / fadeSpeed );
	}
	public virtual void FadeToBlack()
	{
		guiTexture.color = Color.Lerp( guiTexture.color , Color.black , Time.deltaTime / fadeSpeed );
	}
	
	public virtual void StartScene()
	{
		FadeToClear();
		if( guiTexture.color.a <= .05f )
		{
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = false;
		}
	}
	
	public virtual void EndScene()
	{
		guiTexture.enabled = true;
		FadeToBlack();
	}
}
