/*
 * Applies the saved audio preferences and keeps them applied. Start sets the "Music" source from
 * the "Music" preference, and every enemy and player source from the "Sound" preference, both
 * defaulting to 1. Update repeats the music check every frame, so any time scale other than 1
 * silences the music and the "OnFire" source. The two button methods swap which soundButton object
 * is shown, mute or unmute "SoundEff", and store the choice.
 */
using UnityEngine;
using System.Collections;

public class PauseScrips : MonoBehaviour
{
    GameObject[] enemies;
    public GameObject[] soundButton = new GameObject[2];

    void Start()
    {
        
            
        // Music plays only when the preference is 1 and time runs at normal speed, so a timeScale
        // of 0 at Start leaves it muted.
        if (PlayerPrefs.GetInt("Music", 1) == 1&&Time.timeScale==1)
            GameObject.FindWithTag("Music").GetComponent<AudioSource>().mute = false;
        else
            GameObject.FindWithTag("Music").GetComponent<AudioSource>().mute = true;


        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in enemies)
            {
                // Every object tagged "Enemy" is expected to carry an AudioSource.
                enemy.GetComponent<AudioSource>().mute = false;
            }

            GameObject.FindWithTag("Player").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in enemies)
            {
                enemy.GetComponent<AudioSource>().mute = true;
            }
            GameObject.FindWithTag("Player").GetComponent<AudioSource>().mute = true;
        }
    }

    public void MainMenuButton()
    {
        Application.LoadLevel("MainMenu");
    }

    public void SoundMuteButton()
    {
        soundButton[0].SetActive(false);
        soundButton[1].SetActive(true);
        GameObject.Find("SoundEff").GetComponent<AudioSource>().mute = true;
        TraverseScreenScript.isMusic = false;
        // Within this class, "Sound" is read only in Start, so the enemy and player sources pick
        // up the new value when a scene next starts.
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void SoundUnMute()
    {
        soundButton[0].SetActive(true);
        soundButton[1].SetActive(false);
        GameObject.Find("SoundEff").GetComponent<AudioSource>().mute = false;
        TraverseScreenScript.isMusic = true;
        PlayerPrefs.SetInt("Sound", 1);
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        GameObject.FindWithTag("OnFire").GetComponent<AudioSource>().mute = false;
    }



    // Update is called once per frame
    void Update() {


        if (PlayerPrefs.GetInt("Music", 1) == 1&&Time.timeScale==1)
        {   GameObject.FindWithTag("Music").GetComponent<AudioSource>().mute = false;
            // Each frame spent firing starts a new Wait, which unmutes "OnFire" after 1.5 s of
            // game time. The mute in the else branch therefore holds only while paused or while
            // music is off.
            if (FPSInputController.PalyerIsFire)
                StartCoroutine("Wait");
        }
        else
        {   GameObject.FindWithTag("Music").GetComponent<AudioSource>().mute = true;
            GameObject.FindWithTag("OnFire").GetComponent<AudioSource>().mute = true;
        }
       
    }
}
