/*
 * A main-menu button. On release, when ButtonName is "PlayButton", it plays a sound, hides the
 * main menu and banner, and shows the level menu while "_Scene1" loads in the background.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayButtonTextureScriptMainMenu: MonoBehaviour {

	//------Attribute Classes---------
	public GUITexture BtnGuiTexture;
	public string ButtonName;
	public Texture2D  onNorml;
	public Texture2D  onClick;
	private GameSoundControllerScript GameSoundScriptRef;
	
	public GameObject LevelMenu;
	public GameObject MainMenu;
	
	public virtual  void  Start () {
	}
	
	
	public virtual  void  Update () {
		// The sound controller is looked up again every frame, and ActionForButton depends on it
		// having been found.
		GameSoundScriptRef = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
		
	}
	
	public virtual  void  OnMouseDown () {
		guiTexture.texture = onClick;
	}
	
	public virtual void OnMouseUp () {
		guiTexture.texture = onNorml;
		StartCoroutine( ActionForButton() );
	}
	public virtual  IEnumerator  ActionForButton () {
		
		if(ButtonName.Equals ("PlayButton")){
			GameSoundScriptRef.SendMessage("PlayButtonSound");
			MainMenu.SetActive (false);
			// The banner is hidden by a message sent to the object found by this exact name.
			GameObject.Find("AdMobNorreRixController").SendMessage("HideAdmobBanner");
			LevelMenu.SetActive (true);
			GameSoundScriptRef.SetGamePlayBgMusic();
			AsyncOperation async = Application.LoadLevelAsync("_Scene1");
			// The level menu stays visible for one second before scene activation is allowed.
			yield return new WaitForSeconds(1);
			LevelMenu.SetActive (false);
			if (async != null) {
				async.allowSceneActivation = true;
			}
		}
	}
}
