/*
 * Reveals a GUIText's text one character at a time in a coroutine, playing the optional sound and
 * pausing letterPause after each visible character. Tabs and spaces get neither the sound nor the
 * timed pause.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AutoTypeText : MonoBehaviour
{
    public float letterPause = 0.2f;
    public AudioClip sound;
    private string word;
    private float time;

    public virtual void Start()
    {
        // Start captures the text and then clears it, so the typed string is whatever the GUIText
        // held at startup.
        time = letterPause;
        this.word = this.guiText.text;
        this.guiText.text = String.Empty;
        this.StartCoroutine(this.TypeText());
    }

    public virtual IEnumerator TypeText()
    {
        var index = 0;
        var letters = this.word.ToCharArray();
        var letterCount = letters.Length;
        while (index < letterCount)
        {
            var letter = letters[index];
            this.guiText.text += letter;
            int charCode = letter;
            // Character codes 9 and 32 are tab and space. For these, time becomes 0, so the loop
            // goes on after a zero-second wait with no sound.
            if (charCode == 9 || charCode == 32)
            {
                Debug.LogWarning("Space Prinitng");
                time = 0;
            }
            else
            {
                time = letterPause;
                if (this.sound)
                    this.audio.PlayOneShot(this.sound);
            }
            yield return new WaitForSeconds(time);
            ++index;
        }
    }

    public virtual void Main() { }
}
