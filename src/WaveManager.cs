/*
 * Runs waves in order: Start activates the first entry in Waves, and Update polls for objects
 * tagged "Enemy". When none remain, AllEnemiesDied waits half a second and deactivates the current
 * wave. If another wave exists, it is activated and polling resumes. WaveNum and isWaveComplete
 * are static, so they are shared and other classes can reach them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WaveManager : MonoBehaviour
{
    private GameObject[] EnemiesRef;
    public static int WaveNum;
    public GameObject[] Waves;
    public string[] WaveEndMessages;
    public int[] NumEenemyWave;
    public int NumEnemyInWave;
    public float TimeBeforeStartWave = 7f;
    public GameObject player;
    public GameObject WaveEndMenu;
    public GameObject WaveEndCamera;
    public GameObject controls;
    int TotalWaves;
    bool spawnenable = false;
    public static bool isWaveComplete;

    public virtual void Start()
    {
        TotalWaves = this.Waves.Length;
        spawnenable = true;
        WaveNum = 0;
        this.Waves[WaveNum].SetActive(true);
    }

    public virtual void Update()
    {
        Debug.Log(spawnenable);

        if (spawnenable)
        {
            // NumEnemyInWave takes the current wave's entry from NumEenemyWave when that array is
            // long enough; otherwise it keeps its previous value.
            if (WaveNum < NumEenemyWave.Length)
                NumEnemyInWave = NumEenemyWave[WaveNum];
            EnemiesRef = GameObject.FindGameObjectsWithTag("Enemy");
            // An empty query ends the wave whatever isWaveComplete holds. So an activated wave
            // must have active Enemy-tagged objects by the next frame, or it closes after half a
            // second.
            if (EnemiesRef.Length <= 0 && isWaveComplete)
            {
                StartCoroutine(this.AllEnemiesDied());
            }
            else if (EnemiesRef.Length <= 0 && !isWaveComplete)
            {
                StartCoroutine(this.AllEnemiesDied());

            }
        }

    }

    public virtual IEnumerator AllEnemiesDied()
    {
        // Polling stops here, so one cleared wave is closed once; NextWave turns it back on.
        spawnenable = false;
        yield return new WaitForSeconds(0.5f);
        this.ActionToPerformAfterWaveOver(true);
    }

    public virtual void ActionToPerformAfterWaveOver(bool waveStatus)
    {
        isWaveComplete = waveStatus;
        this.Waves[WaveNum].SetActive(false);
        this.OnCompleteAction();

    }

    public virtual void SetObjects(bool val)
    {
        player.SetActive(val);
        controls.SetActive(val);
    }

    public virtual void NextWave()
    {
        // This method is only reached through OnCompleteAction's check, which keeps WaveNum + 1
        // below Waves.Length before the increment.
        WaveNum++;
        if (WaveNum < NumEenemyWave.Length)
            NumEnemyInWave = NumEenemyWave[WaveNum];
        Debug.Log(this.Waves.Length);
        Waves[WaveNum].SetActive(true);
        spawnenable = true;
    }

    public virtual void OnCompleteAction()
    {
        // With three waves this passes for WaveNum 0 and 1; after the last wave nothing follows.
        if ((WaveNum + 1) < TotalWaves)
        {
            this.NextWave();
        }


    }

    public virtual void Main() { }
}
