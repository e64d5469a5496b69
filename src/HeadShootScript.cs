using UnityEngine;

/// <summary>
/// On the HeadShoot object: plays its sound when an enemy takes a head shot.
/// </summary>
[System.Serializable]
public class HeadShootScript : MonoBehaviour
{
	public AudioClip HeadShootSound;

	public virtual void PlayHeadShootAudio()
	{
		audio.clip = HeadShootSound;
		audio.Play();
	}
}
