/*
 * While the WeaponScript on this object reports aimed, draws a scope overlay and deactivates the
 * listed objects; otherwise it reactivates them, on every GUI pass.
 */
using UnityEngine;

[AddComponentMenu("FPS system/Weapon System/SniperScope")]
[System.Serializable]
public class SniperScope : MonoBehaviour {

public Texture2D scopeTexture;
public GameObject[] objectsToDeactivate;

WeaponScript weapScript;

  public void Awake()
  {
		weapScript = gameObject.GetComponent<WeaponScript>();
	}

public void OnGUI () 
{
		
		if(weapScript.aimed)
		{
			// The square is 1.8 screen heights wide and centred; at 1080 pixels high it is 1944
			// pixels, overhanging top and bottom.
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.height*1.8f/2, Screen.height/2 - Screen.height*1.8f/2, Screen.height*1.8f, Screen.height*1.8f), scopeTexture);
			for(int i = 0; i < objectsToDeactivate.Length; i++)
			{
				objectsToDeactivate[i].SetActiveRecursively(false);
			}
		}
		else
		{
			for(int i = 0; i < objectsToDeactivate.Length; i++)
			{
				objectsToDeactivate[i].SetActiveRecursively(true);
			}
		}
	}
}
