/*
 * Once IsDoubleWave is set, it waits until exactly one object tagged "Enemy" is left. It then
 * plays a siren on its own AudioSource and a second clip on WaveAudioSource, and activates
 * SecondWave two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DoubleWave : MonoBehaviour
{
    public bool IsDoubleWave = false;
    public GameObject SecondWave;
    public AudioClip Siren;
    public AudioSource WaveAudioSource;
    public AudioClip Enforcements;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (IsDoubleWave == true)
        {
            int TotalNumEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
            if (TotalNumEnemies == 1)
            {
                StartCoroutine(this.ActivateDoubleWave());
            }
        }
    }

    public virtual IEnumerator ActivateDoubleWave()
    {
        this.audio.clip = Siren;
        this.audio.Play();
        WaveAudioSource.clip = Enforcements;
        WaveAudioSource.Play();
        // The flag is cleared before the wait, so later frames with one enemy left do not start
        // the coroutine again.
        IsDoubleWave = false;

        yield return new WaitForSeconds(2f);
        SecondWave.SetActive(true);




    }

    public virtual void Main() { }
}
