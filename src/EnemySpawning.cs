/*
 * Spawns waves of enemies. SpawnEnemies repeats every four seconds and places a random prefab at
 * the next spawn point in turn until the wave's quota is used. Update watches for objects tagged
 * "Enemy". When none remain after the last spawn, it runs WaveComplete, which adds two enemies to
 * the next wave and resets the counters, or reloads the scene after the final wave. Player health
 * at or below zero reloads the scene through PlayerDie.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemySpawning : MonoBehaviour
{
	public GameObject[] EnemysToSpawn;
	public Transform[] SpawnPoints;
	public int WaveCount = 1;
	public GUIText Text;


	private float SpawnRecursiveTime;
	private float TimeBeforeSpawn;
	/// <summary>
	/// Quota per wave; Count runs from 1 to this, so the first wave has 4 spawns and then Count is
	/// 5.
	/// </summary>
	private int NoOfEnemies = 4;
	private int NoOfWaves = 1;
	private int Count = 1;
	private bool PlayerDied;
	private bool MissionAccomplished;
	private bool Spawned = false;
	private float TempSpawnTimeStorage;
	private float Index;
	
	[System.NonSerialized]
	public static int SpawnIndex = 1;
	[System.NonSerialized]
	public static int EnemyIndex = 1;
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		Index = 0;
		SpawnRecursiveTime = 4;
		TempSpawnTimeStorage = SpawnRecursiveTime;
		Text.text = string.Empty;
		// PlayerHealth.health is reset through the class itself, so every user of it sees 100
		// again when the scene starts.
		PlayerHealth.health = 100;
		// The interval is passed by value, so later changes to SpawnRecursiveTime do not change
		// this repeat rate.
		InvokeRepeating( "SpawnEnemies",TimeBeforeSpawn,SpawnRecursiveTime );
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if( Spawned)
		{
			GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
			// When Count equals NoOfEnemies, neither branch runs, and the last spawn waits for the
			// timer.
			if( Enemys.Length <=0 && !PlayerDied && Count > NoOfEnemies )
			{
				SpawnRecursiveTime = TempSpawnTimeStorage;
				StartCoroutine(WaveComplete());
			}
			else if( Enemys.Length <=0 && !PlayerDied && Count < NoOfEnemies )
			{
				// Cleared before its last spawn, the wave spawns its next enemy at once.
				TempSpawnTimeStorage = SpawnRecursiveTime;
				SpawnRecursiveTime = 0;
				SpawnEnemies();
			}
			if( PlayerHealth.health <= 0 )
				StartCoroutine(PlayerDie(true));
		}
		// Wraps the spawn point cursor; with 3 points, spawns go to 0, 1, 2, 0.
		if( Index >= SpawnPoints.Length )
			Index = 0;
	}
	
	public virtual IEnumerator WaveComplete()
	{
		// Cleared first so that Update stops re-testing for wave completion until the next spawn
		// sets it again.
		Spawned = false;
		yield return new WaitForSeconds(1);
		// With WaveCount 1, the check passes after wave 1 and fails after wave 2, so WaveCount + 1
		// waves are played.
		if( NoOfWaves <= WaveCount )
		{
			SpawnRecursiveTime = SpawnRecursiveTime - 1;
			Text.text = " Wave Completed\t" + NoOfWaves;
			NoOfWaves = NoOfWaves + 1;
			Count = 1;
			Index = 0;
			NoOfEnemies = NoOfEnemies + 2;
			yield return new WaitForSeconds(2);
			Text.text = string.Empty;
		}
		else
		{
			Text.text = " Mission Accomplished" + "\t" + "Reloading Level ";
			MissionAccomplished = true;
			Application.LoadLevel("D_Scene1-GamePlay");
		}
		
	}
	public virtual IEnumerator PlayerDie(bool Status)
	{
		Text.text = " Mission Failed You Died" + " Reloading Level ";
		yield return new WaitForSeconds(1);
		PlayerDied = Status;
		Application.LoadLevel("D_Scene1-GamePlay");
	}
	
	public virtual void  SpawnEnemies()
	{
		if( Count <= NoOfEnemies )
		{
			Count = Count + 1;
			if( PlayerDied || MissionAccomplished )
				return;
			EnemyIndex = UnityEngine.Random.Range( 0,EnemysToSpawn.Length);
			SpawnIndex = (int)Index;
			Instantiate(EnemysToSpawn[EnemyIndex],SpawnPoints[SpawnIndex].position,SpawnPoints[SpawnIndex].rotation);
			Spawned = true;
			Index = Index + 1;
		}
	}
}
