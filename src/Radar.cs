using UnityEngine;

[ExecuteInEditMode]

public class Radar : MonoBehaviour {

//--- change the icon of each tank in the radar according to the tank (friendly/enemy) 

		
	//assign texture to blip image
	public Texture blip;
	public Texture blipChasing;
	//assign bg texture to the radar bg
	public Texture radarBG;
	
	//GameObject to center radar - normally the player
	public Transform centerObject;
	
	//map scale - distance to display
	public float mapScale = 0.3f;
	
	//pixel size on screen
	public int mapSizePercent = 15;
	
    public bool checkAIscript = true;

    public string enemyTag = "Enemy";
	public string FriendlyTag = "Friendly";
	
	public enum radarLocationValues
	{
		topLeft,
		topCenter,
		topRight,
		
		middleLeft,
		middleCenter,
		middleRight,
		
		bottomLeft,
		bottomCenter,
		bottomRight,
		
		custom
	}
	public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
	
	//radar size that will be calculated
	private float mapWidth;
	private float mapHeight;
	//radar location that will be calculated
	private Vector2 mapCenter;
	
	public Vector2 mapCenterCustom;
	
	// Use this for initialization

	public void Start () {
		
		setMapLocation();
		
	}  
	public void OnGUI (){
		
		
		//Draw the background for the radar
		GUI.DrawTexture(new Rect(mapCenter.x - mapWidth/2, mapCenter.y - mapHeight/2, mapWidth, mapHeight), radarBG);
		DrawBlipsForEnemies();
		
	}
	
	public void DrawBlipsForEnemies(){
		
		GameObject[] _blipObject = GameObject.FindGameObjectsWithTag(enemyTag);
		GameObject[] Friendly = GameObject.FindGameObjectsWithTag(FriendlyTag);
		
		foreach(GameObject _blip in _blipObject)
		{
			Texture icon = blip;
			// With checkAIscript on, every enemy-tagged object needs an Enemy component, or script
			// is null.
			if(checkAIscript)
			{
				Enemy script = (Enemy)_blip.GetComponent("Enemy");
				if(script.isShootingAvailable)
					icon = blipChasing;
			}
			
			drawBlip( _blip, icon );
		}
		// Friendly units always use the chasing texture.
		foreach(GameObject _blip in Friendly)
		{
			drawBlip( _blip, blipChasing );
		}
	}	
	
	public void drawBlip(GameObject go, Texture aTexture){
		
		float distance = Vector3.Distance(centerObject.position, go.transform.position);
		float xPos = centerObject.position.x - go.transform.position.x;
		float zPos = centerObject.position.z - go.transform.position.z;
		// The -270 offset and the subtraction of the player's yaw rotate the radar so that it
		// turns with the player. For example, a target directly in front at distance d gives
		// angleYaw = 180 - 270 = -90, which places it d*mapScale*1.5 above the center.
		float angleYaw = Mathf.Atan2(xPos, zPos) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		
		float normalizedXPos = distance * Mathf.Cos(angleYaw*Mathf.Deg2Rad);
		float normalizedZPos = distance * Mathf.Sin(angleYaw*Mathf.Deg2Rad);
		
		// The 1.5 factor spreads the blips out; the range check below allows for it.
		normalizedXPos = normalizedXPos*mapScale*1.5f;
		normalizedZPos = normalizedZPos*mapScale*1.5f;
		
		
		// Blips farther than half the radar width divided by mapScale and the 1.5 spread are
		// skipped. For example, a width of 150 px with a scale of 0.3 gives a cutoff of about 167 units.
		if (distance <= (mapWidth*0.5f)/(mapScale*1.5f)){
			//Draw a Texture
		GUI.DrawTexture(new Rect(mapCenter.x + normalizedXPos, mapCenter.y + normalizedZPos, 7, 5), aTexture);}
		
	}
	//in  case you want to change the map location at runtime
	public void setMapLocation(){
		
		// The radar is square and sized as a percentage of screen width. For example, 15% of 1280
		// is 192 px.
		mapWidth = Screen.width * mapSizePercent/100f;
		mapHeight = mapWidth;
		
		if(radarLocation == radarLocationValues.topLeft){
			
			mapCenter = new Vector2(mapWidth/2, mapHeight/2);
		}
		else if (radarLocation == radarLocationValues.topCenter){
			
			mapCenter = new Vector2(Screen.width/2, mapHeight/2);
			
		}else if (radarLocation == radarLocationValues.topRight){
			
			mapCenter = new Vector2(Screen.width-mapWidth/2, mapHeight/2);
			
		}else if (radarLocation == radarLocationValues.middleLeft){
			
			// middleLeft uses height/3.5 rather than the vertical middle.
			mapCenter = new Vector2(mapWidth/2, Screen.height/3.5f);
			
		}else if (radarLocation == radarLocationValues.middleCenter){
			
			mapCenter = new Vector2(Screen.width/2, Screen.height/2);
			
		}else if (radarLocation == radarLocationValues.middleRight){
			
			mapCenter = new Vector2(Screen.width-mapWidth/2, Screen.height/2);
			
		}else if (radarLocation == radarLocationValues.bottomLeft){
			
			mapCenter = new Vector2(mapWidth/2, Screen.height-mapHeight/2);
			
		}else if (radarLocation == radarLocationValues.bottomCenter){
			
			mapCenter = new Vector2(Screen.width/2, Screen.height-mapHeight/2);
			
		}else if (radarLocation == radarLocationValues.bottomRight){
			
			mapCenter = new Vector2(Screen.width-mapWidth/2, Screen.height-mapHeight/2);
			
		}else if (radarLocation == radarLocationValues.custom){
			mapCenter = mapCenterCustom;
			
		}
		
		
	}
}
