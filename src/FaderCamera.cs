/*
 * Fades between waves by drawing a full-screen texture in OnGUI. Setting fadeInController raises
 * alpha to 0.7, then FadeIn hands over to FadeOut after one second. At 0.3, the fade-out starts
 * the next wave on the object tagged "WaveManager" and hides its transition camera. At 0.1, it
 * stops, sets that object's flags and plays a voice clip. Start must find that object before
 * either fade runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FaderCamera : MonoBehaviour
{
	private WaveManagerByCalbetix WaveManagerRef;
	
	public Texture2D fadeTexture;
	public float fadeInSpeed = .2f;
	public float fadeOutSpeed = .2f;
	public int drawDepth = -1000;
	
	public  AudioClip TakeCover;
	public  AudioClip Engaging;
	public  AudioClip GetCover;
	
	private float alphaOut = .7f;
	private float alphaIn = .7f;
	private float LowerAlpha = .7f;
	
	/// <summary>
	/// FadeOut adds this and FadeIn subtracts it, so the fade-out lowers alpha and the fade-in
	/// raises it.
	/// </summary>
	private int fadeDir = -1;	
	
	
	[HideInInspector]
	public bool fadeOutController;
	[HideInInspector]
	public bool fadeInController;
	
	private MouseLooking PlayerMouseLookingScriptRef;
	
	public virtual void OnGUI()
	{
		if( fadeOutController )
			FadeOut();
		if( fadeInController )
			StartCoroutine(FadeIn());
	}
	
	public virtual void  Start ()
	{
		WaveManagerRef = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveManagerByCalbetix>();
	}
	
	public virtual void  Update (){}
	
	public virtual void FadeOut()
	{
		alphaOut += fadeDir * fadeOutSpeed * Time.deltaTime;
		alphaOut = Mathf.Clamp01(alphaOut);
		
		// LowerAlpha only falls during a fade-out, so the drawn alpha never rises.
		if( alphaOut < LowerAlpha )
		{
			Color color = GUI.color;
			color.a = alphaOut;
			GUI.color = color;
			LowerAlpha = alphaOut;
		}
		else
		{
			Color color = GUI.color;
			color.a = LowerAlpha;
			GUI.color = color;
		}
       	GUI.depth = drawDepth;
        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
	
		// At fadeOutSpeed 0.2, alpha reaches 0.3 from 0.7 after 2 s and 0.1 after 3 s.
		if( alphaOut <= .3f  )
		{
			StartCoroutine(WaveManagerRef.ActivateNextWave());
			WaveManagerRef.TransitionCamera.SetActive( false );
		}
		if( alphaOut <= .1f )
		{
			fadeOutController = false;
			// The next fade-in starts from 0.1; at speed 0.2 it takes 3 s to reach 0.7.
			alphaIn = .1f;
			
			WaveManagerRef.FadeClear = true;
			WaveManagerRef.Once = true;
			WaveManagerRef.StartTime = true;
			// With two or more completed waves, GetCover is played and then the source switches to
			// Engaging; otherwise TakeCover plays.
			if( WaveManagerRef.CompletedWavesCount >= 2 )
			{
				this.audio.clip = GetCover;
				this.audio.Play();
				this.audio.clip  = Engaging;
				this.audio.Play();
			}
			else
			{
				this.audio.clip = TakeCover;
				this.audio.Play();
			}
		}
	}
	
	public virtual IEnumerator FadeIn()
	{
		WaveManagerRef.FadeClear = false;
		alphaIn -= fadeDir * fadeInSpeed * Time.deltaTime;
		alphaIn = Mathf.Clamp01(alphaIn);
	
		Color color = GUI.color;
		color.a = alphaIn;
		GUI.color = color;
       	GUI.depth = drawDepth;
        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
	
		// OnGUI runs several times a frame, so several of these coroutines can be waiting here at
		// once; the first to end starts the fade-out, and the rest leave it running.
		if( alphaIn >= .7f)
		{
			yield return new WaitForSeconds(1);
			if( fadeInController )
			{
				fadeInController = false;
				fadeOutController = true;
				// Both are reset so that the fade-out starts from 0.7 and LowerAlpha no longer
				// holds the last fade's low value.
				alphaOut = .7f;
				LowerAlpha = .7f;
			}
		}
	}
	
	public virtual IEnumerator GivePauseAndChangeCamera()
	{
		yield return new WaitForSeconds(1);
	}
}
