/*
 * Types out the text a GUIText held at Start, one character at a time. It plays the optional sound
 * and waits letterPause after every character, spaces included.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SecondAutoTypeText : MonoBehaviour
{
    public float letterPause = 0.2f;
    public AudioClip sound;
    private string word;

    public virtual void Start()
    {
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
            // Each step appends one character, so the display shows a growing prefix, for example
            // "H", then "He", then "Hel".
            this.guiText.text += letter;
            if (this.sound)
                this.audio.PlayOneShot(this.sound);
            yield return new WaitForSeconds(this.letterPause);
            ++index;
        }
    }

    public virtual void Main() { }
}
