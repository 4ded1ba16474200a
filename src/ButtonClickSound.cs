/*
 * Plays the AudioSource on this component's object; it is meant to be called as a button click
 * sound.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{
    public void PlayButtonSound()
    {
        GetComponent<AudioSource>().Play();
    }
}
