/*
 * Switches the "Music"-tagged audio source to a fire clip while the player keeps firing. Awake and
 * Start each look up the "Music" and "OnFire" sources and apply the "Music" preference, clearing
 * playOnAwake on the music source when it is off. Update starts Wait by name on every frame that
 * FPSInputController.PalyerIsFire is set, and each Wait checks the flag again after 1.5 s of game
 * time.
 */
using UnityEngine;
using System.Collections;

public class PlayOnFireSound : MonoBehaviour {
    public AudioSource OnPlayerShot,OnPlayerSho;
    public AudioClip onfire;
    // Use this for initialization
    void Awake()
    {
        OnPlayerShot = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
        OnPlayerSho = GameObject.FindWithTag("OnFire").GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("Music",1) == 1)
        {
            OnPlayerShot.mute = false;
        }
        else
        {
            OnPlayerShot.mute = true;
            OnPlayerShot.playOnAwake = false;
        }
    }
        void Start () {
        OnPlayerShot = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
        OnPlayerSho = GameObject.FindWithTag("OnFire").GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            OnPlayerShot.mute = false;
        }
        else
        {
            OnPlayerShot.mute = true;
            OnPlayerShot.playOnAwake = false;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        if (FPSInputController.PalyerIsFire)
        {
            // This happens only with music enabled and time unpaused. Otherwise both sources are
            // muted.
            if (PlayerPrefs.GetInt("Music", 1) == 1 && Time.timeScale == 1)
            {
                OnPlayerShot.mute = true;
                OnPlayerSho.mute = false;
                OnPlayerShot.clip = onfire;
                OnPlayerShot.Play();
            }
            else
            {
                OnPlayerShot.mute = true;
                OnPlayerSho.mute = true;
            }
        }
    }



    // Update is called once per frame
    void Update () {
        if (FPSInputController.PalyerIsFire)
            StartCoroutine("Wait");
    }
}
