/*
 * Runs a level as a sequence of enemy waves taken from WavesArray and indexed by
 * CompletedWavesCount. Start activates the current wave, records its Enemy-tagged count as text
 * and starts a camera fade. While CallUpdate is set, Update counts down that wave's limit from
 * TotalTimeArray. It starts EnemiesDied when no enemies remain and calls PlayerDied on timeout or
 * zero health. EnemiesDied destroys the wave and advances the count, then ends the mission or
 * starts the fade. ActivateNextWave then shows the next wave, recounts it and resumes the checks.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WaveManagerByCalbetix : MonoBehaviour
{
    public int NoOfArraysOfEnemies;
    public GameObject TransitionCamera;
    public GameObject[] WavesArray;
    public GameObject GameOverMenu;
    public GameObject ControlsRef;
    private GameObject[] EnemiesRef;
    /// <summary>
    /// Gates Update's timer and win/lose checks; EnemiesDied clears it, and ActivateNextWave sets
    /// it again.
    /// </summary>
    private bool CallUpdate = true;
    public GamePlayZoomController GamePlayZoomControllerRef;
    [HideInInspector]
    public int CompletedWavesCount;
    public GUIText TotalEnemiesText;
    public GUIText KilledEnemiesText;
    public GUIText TotalEnemiesTextObjective;
    public GUIText ObjectiveText;
    public GameObject HeadShootObject;
    private FaderCamera CameraFader;
    [HideInInspector]
    public bool StartTime;
    [HideInInspector]
    public float Timer;
    [HideInInspector]
    public bool Once;
    public float TotalTime;
    public float[] TotalTimeArray;
    public GUIText TimeText;
    private int Minutes;
    private int Seconds = 1;
    private GameObject[] BulletsRef;
    private bool TimeOver;
    public GameObject MissionAccomplished;
    [HideInInspector]
    public bool FadeClear;
    public virtual void Start()
    {
        Timer = Time.time;
        CameraFader = GameObject.FindGameObjectWithTag("CameraFader").GetComponent<FaderCamera>();
        // WavesArray and TotalTimeArray need an entry for every index up to NoOfArraysOfEnemies
        // minus one.
        WavesArray[CompletedWavesCount].SetActive(true);
        // Update parses this text back into a number, so it must stay an integer string.
        TotalEnemiesText.text = GameObject.FindGameObjectsWithTag("Enemy").Length.ToString();
        TotalEnemiesTextObjective.text = GameObject.FindGameObjectsWithTag("Enemy").Length.ToString();
        CameraFader.fadeInController = true;
    }
    public virtual void Update()
    {
        if (CallUpdate == true)
        {

            ControlsRef.SetActive(true);
            // Once restarts the countdown from the current time.
            if (Once == true)
            {
                Timer = Time.time;
                Once = false;

            }
            if (PauseTextureontroller.Pause == false && (StartTime == true && TimeOver == false))
            {
                // t is the distance to the limit: with a 60 s limit and 15 s elapsed, t = |15 -
                // 60| = 45, shown as "00 : 45". TimeOver is set when t drops below one second.
                float t = Mathf.Abs(Time.time - Timer - TotalTimeArray[CompletedWavesCount]);
                Minutes = (int)(t / 60);
                Seconds = (int)(t % 60);
                if (Minutes <= 0 && Seconds <= 0) { TimeOver = true; }
                TimeText.text = string.Format("{0:00} : {1:00}", Minutes, Seconds);
            }
            else if (StartTime == true && TimeOver == true)
            {
                PlayerDied();
            }
            EnemiesRef = GameObject.FindGameObjectsWithTag("Enemy");
            // StartCoroutine runs EnemiesDied up to its first yield at once, which clears
            // CallUpdate, so the coroutine is not started again next frame.
            if (EnemiesRef.Length <= 0 && PlayerHealth.health > 0) { StartCoroutine(EnemiesDied()); }
            else if (EnemiesRef.Length > 0 && PlayerHealth.health <= 0) { PlayerDied(); }
        }
        // Killed = parsed total minus remaining; for example, total "10" with 3 left gives 7. When
        // CallUpdate is off, EnemiesRef keeps the last array found.
        int killedEnemies = int.Parse(TotalEnemiesText.text) - EnemiesRef.Length;
        if (killedEnemies <= 0)
        {
            KilledEnemiesText.text = "0";
        }
        else
        {
            KilledEnemiesText.text = killedEnemies.ToString();
        }
        // After the last wave there is no objective left to show.
        if (CompletedWavesCount >= NoOfArraysOfEnemies) return;
        // Wave index 1 says 8, indexes 2 and 3 say 10, and all others use the total; for example,
        // index 0 with 12 enemies and a 90 s limit gives "Kill 12 Enemies In 90 Sec".
        if (CompletedWavesCount == 1) { ObjectiveText.text = "Kill 8 Enemies In " + TotalTimeArray[CompletedWavesCount] + " Sec"; }
        else if (CompletedWavesCount >= 1 && CompletedWavesCount <= 3) { ObjectiveText.text = "Kill 10 Enemies In " + TotalTimeArray[CompletedWavesCount] + " Sec"; }
        else { ObjectiveText.text = "Kill " + TotalEnemiesText.text + " Enemies In " + TotalTimeArray[CompletedWavesCount] + " Sec"; }
    }
    public virtual IEnumerator EnemiesDied()
    {
        HeadShootObject.SetActive(false);
        TimeText.text=string.Format("{0:00} : {1:00}", 0, 0);
        // Stops the countdown and shuts off Update's checks before the wave is removed.
        StartTime = false;
        CallUpdate = false;
        WavesArray[CompletedWavesCount].SetActive(false);
        GameObject.Destroy(WavesArray[CompletedWavesCount]);
        CompletedWavesCount += 1;
        // The final wave waits one frame's duration, then hides controls and shows the success
        // object.
        if (CompletedWavesCount == NoOfArraysOfEnemies)
        {
            yield return new WaitForSeconds(1 * Time.deltaTime);
            MissionAccomplishedPlayerDied();
            MissionAccomplished.SetActive(true);
            // The key comes from the next level number; for example, PlayerLevel 2 sets
            // "Level3Unlocked" to 1.
            PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("PlayerLevel") + 1) + "Unlocked", 1);
        }
        else
        {
            // The fade starts the next wave, so it runs only when one follows.
            TransitionCamera.SetActive(true);
            CameraFader.fadeInController = true;
        }
    }
    public virtual IEnumerator ActivateNextWave()
    {
        // The index was already advanced by EnemiesDied, so this activates the following wave.
        WavesArray[CompletedWavesCount].SetActive(true);
        GamePlayZoomControllerRef.ZoomButtonController();
        // Enemies are counted one second after activation, and only then does Update's checking
        // resume.
        yield return new WaitForSeconds(1);
        int TotalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        if (TotalEnemies == 0) TotalEnemiesText.text = "0";
        else TotalEnemiesText.text = TotalEnemies.ToString();
        CallUpdate = true;
    }
    public virtual void PlayerDied()
    {

        HeadShootObject.SetActive(false);
        UnityAdsHelper.ShowAd();
        CallUpdate = false;
        GameObject playeRef = GameObject.FindGameObjectWithTag("Player");
        ControlsRef.SetActive(false);
        Vector3 playerPos = playeRef.transform.position;
        // The game-over camera is placed at height 10 above the player's position, with the
        // player's rotation; the player is hidden only after its transform is read.
        playerPos.y = 10; GameOverMenu.SetActive(true);
        GameOverMenu.GetComponentInChildren(typeof(Camera)).transform.position = playerPos;
        GameOverMenu.GetComponentInChildren(typeof(Camera)).transform.rotation = playeRef.transform.rotation;
        playeRef.SetActive(false);
        // Once and CallUpdate are left set, so if this object is activated again, its first Update
        // restarts the timer.
        Once = true;
        CallUpdate = true;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Performs the same shutdown as PlayerDied, but without the ad, the game-over menu or any
    /// change to the player.
    /// </summary>
    public virtual void MissionAccomplishedPlayerDied()
    {
        HeadShootObject.SetActive(false);
        CallUpdate = false;
        ControlsRef.SetActive(false);
        Once = true;
        CallUpdate = true;
        this.gameObject.SetActive(false);
    }
    public virtual void Main()
    {
    }
}
