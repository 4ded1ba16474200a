/*
 * Runs a level's win and loss flow. Start resets the static flags, unfreezes time, shows the play
 * controls and sets TotalKillEnemy for the scene. Update then checks player health and the kill
 * counter every frame: it sets Levlefailed or Levlego, saves an unlock key, and keeps starting the
 * two coroutines that, after a short delay, freeze time and replace the controls with the result
 * panel. Restart, previousButtton, NextButtton and level_failed are public entry points that
 * change scene or show the failure panel at once, keeping MainMenuScript.levelSelected in step
 * with the scene index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TouchScript.Gestures.TransformGestures;

public class LockingLevel : MonoBehaviour
{
    /// <summary>
    /// This is static, so its value carries over between scenes. Start overwrites the initial 13
    /// for every scene or level its branches match, and Update treats zero or below as level
    /// complete.
    /// </summary>
    public static int TotalKillEnemy = 13;

    public GameObject LevelComplete;
    public GameObject LevelFailedobj;
    /// <summary>
    /// Both flags are static so other scripts can read them, and for the same reason Start must
    /// reset them, because a reloaded scene would otherwise see the previous result.
    /// </summary>
    public static bool Levlego;
    public static bool Levlefailed;
    public GameObject fireButton; 
    public GameObject ZooomButton;
    public GameObject PauseButton;
    public HealthController hc;
    public Image pauseImge;
    public GameObject enemyText;
    /// <summary>
    /// This is found in Start by the "ClickSound" tag and used by the button handlers to play a
    /// click before loading a scene.
    /// </summary>
    ButtonClickSound bcs;
    public GameObject ShowHealth;


    void Start()
    {
        ShowHealth.SetActive(true);
        pauseImge.color = Color.white;
        enemyText.SetActive(true);
        // This undoes the timeScale of 0 set when a previous result panel was shown, so restarting
        // or changing scene resumes play.
        Time.timeScale = 1;
        fireButton.SetActive(true);
        ZooomButton.SetActive(true);
        PauseButton.SetActive(true);
        Levlego = false;
        Levlefailed = false;
        // This replaces any value set in the Inspector with the HealthController on the object
        // tagged "Player".
        hc = GameObject.FindWithTag("Player").GetComponent<HealthController>();
        bcs = GameObject.FindWithTag("ClickSound").GetComponent<ButtonClickSound>();
        LevelComplete.SetActive(false);
        LevelFailedobj.SetActive(false);

        // The first five tests use the scene's build index, and the rest use
        // MainMenuScript.levelSelected, which is checked only when the scene index is not 1 to 5.
        // For example, scene 2 gives 11 kills.
        if(Application.loadedLevel== 1)
        {
          TotalKillEnemy = 10;
        }
        else if (Application.loadedLevel == 2)
        {
            TotalKillEnemy = 11;
        }
        else if (Application.loadedLevel == 3)
        {
            TotalKillEnemy = 10;
        }
        else if (Application.loadedLevel == 4)
        {
            TotalKillEnemy = 10;
        }
        else if (Application.loadedLevel == 5)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 6)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 7)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 8)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 9)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 10)
        {
            TotalKillEnemy = 10;
        }

        // This is a separate if that runs after the chain above, so for levels 11 and 12 it sets
        // 10 whatever the chain picked.
        if (MainMenuScript.levelSelected == 11)
        {
            TotalKillEnemy = 10;
        }
        else if (MainMenuScript.levelSelected == 12)
        {
            TotalKillEnemy = 10;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Health at or below zero sets the failure flag every frame. The failure panel itself
        // appears through WaitFailed.
        if (hc.health <= 0)
        {
            LevelFailedFunction();
        }
        // This runs independently of the health check, so both flags can become set in the same
        // frame.
        if (TotalKillEnemy <= 0)
        {
            LevelCompleteFunction();
            // Finishing level n stores key "level" + (n+1) with value n+1; for example,
            // levelSelected 4 writes "level5" = 5. This repeats every frame while the counter
            // stays at or below zero, and the repeated LevelCompleteFunction calls only set the
            // same flag again.
            if(MainMenuScript.levelSelected==1)
            {
                PlayerPrefs.SetInt("level2", 2);
                LevelCompleteFunction();
            }
           else if (MainMenuScript.levelSelected == 2)
            {
                PlayerPrefs.SetInt("level3", 3);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 3)
            {
                PlayerPrefs.SetInt("level4", 4);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 4)
            {
                PlayerPrefs.SetInt("level5", 5);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 5)
            {
                PlayerPrefs.SetInt("level6", 6);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 6)
            {
                PlayerPrefs.SetInt("level7", 7);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 7)
            {
                PlayerPrefs.SetInt("level8", 8);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 8)
            {
                PlayerPrefs.SetInt("level9", 9);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 9)
            {
                PlayerPrefs.SetInt("level10", 10);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 10)
            {
                PlayerPrefs.SetInt("level11", 11);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected == 11)
            {
                PlayerPrefs.SetInt("level12", 12);
                LevelCompleteFunction();
            }
            else if (MainMenuScript.levelSelected==12)
            {
                PlayerPrefs.SetInt("level13", 13);
                LevelCompleteFunction();
            }

        }

        // Both coroutines are started by name every frame, and each does nothing unless its flag
        // is set. Their delays use WaitForSeconds, which counts scaled game time.
        StartCoroutine("Wait");
        StartCoroutine("WaitFailed");
       
    }
    void LevelFailedFunction()
    {
        Levlefailed = true;
        if (Gun.Zooming== true)
        {
            Gun.Zooming = false;
        }
    }
   
    /// <summary>
    /// This waits only 0.02 s before freezing, compared with 2 s in Wait, so a loss is shown almost
    /// at once.
    /// </summary>
    IEnumerator WaitFailed()
    {
        if (Levlefailed == true)
        {
            yield return new WaitForSeconds(0.02f);
            // A timeScale of 0 stops scaled time, but Update keeps running, so the flag checks
            // continue behind the panel.
            Time.timeScale = 0;
            LevelFailedobj.SetActive(true);
            // Setting the colour to clear hides the pause image without deactivating its object.
            // Start restores it to white.
            pauseImge.color = Color.clear;
            PauseButton.SetActive(false);
            enemyText.SetActive(false);
            ZooomButton.SetActive(false);
            ShowHealth.SetActive(false);
            fireButton.SetActive(false);
            
          
        }
    }
    /// <summary>
    /// Unlike the failure path, this does not hide PauseButton.
    /// </summary>
    IEnumerator Wait()
    {
        if (Levlego == true)
        {
            yield return new WaitForSeconds(2f);
            Time.timeScale = 0;
            LevelComplete.SetActive(true);
            pauseImge.color = Color.clear;
            enemyText.SetActive(false);
            ZooomButton.SetActive(false);
            fireButton.SetActive(false);
            ShowHealth.SetActive(false);
            
        }
    }
    /// <summary>
    /// Reloading the current build index runs Start again, which resets the flags, controls and
    /// time scale.
    /// </summary>
    public void Restart()
    {
        admob_mannager.Instance.ShowInstantiate();
        bcs.PlayButtonSound();
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Scene index and selection both go down by one, for example from scene 3 with level 3 to
    /// scene 2 with level 2.
    /// </summary>
    public void previousButtton()
    {
        bcs.PlayButtonSound();
        Application.LoadLevel(Application.loadedLevel-1);
        MainMenuScript.levelSelected--;
    }
    /// <summary>
    /// Every branch raises the saved "level" counter to the finished level and loads the next scene;
    /// the selection then moves on to that level.
    /// </summary>
    public void NextButtton()
    {
        // Each branch assigns TotalKillEnemy for the current selection, and Start in the newly
        // loaded scene assigns it again wherever its branches match.
        if (MainMenuScript.levelSelected == 1)
        {
            TotalKillEnemy = 10;

            // "level" defaults to 0, and Max never lowers it. For example, with 3 saved, finishing
            // level 2 keeps 3, while finishing level 5 stores 5.
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);
           
            Application.LoadLevel(Application.loadedLevel + 1);
        }
         else if (MainMenuScript.levelSelected == 2)
            {
                TotalKillEnemy = 11;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 3)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
            }
           else if (MainMenuScript.levelSelected == 4)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 5)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 6)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 7)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 8)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 9)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 10)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            // Level 10 loads build index 11 directly rather than the current index plus one.
            Application.LoadLevel(11);
            }
       
          // This if is separate from the chain above, but levelSelected holds only one value, so
          // at most one branch runs per call.
          if (MainMenuScript.levelSelected == 11)
        {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);

            Application.LoadLevel(Application.loadedLevel + 1);
        }
           else if (MainMenuScript.levelSelected == 12)
            {
                TotalKillEnemy = 10;
            int temp = PlayerPrefs.GetInt("level");
            temp = Mathf.Max(temp, MainMenuScript.levelSelected);
            PlayerPrefs.SetInt("level", temp);
           // Finishing level 12 saves progress and returns to build index 0.
           Application.LoadLevel(0);
        } 
        // The test allows 12, so finishing level 12 leaves the selection at 13. For example,
        // finishing level 3 saves at least 3, loads the next scene and selects 4.
        if (MainMenuScript.levelSelected <= 12)
            MainMenuScript.levelSelected++;
    }
    /// <summary>
    /// This only sets Levlego and clears Gun.Zooming. The panel appears once a Wait coroutine
    /// finishes its 2 s delay.
    /// </summary>
    void LevelCompleteFunction()
    {
        Levlego = true;
        if(Gun.Zooming==true)
        Gun.Zooming = false;
    }

    /// <summary>
    /// This shows the failure panel at once, with no delay or health check, after calling
    /// admob_mannager.Instance.ShowInstantiate. It hides the same controls as WaitFailed.
    /// </summary>
    public void level_failed()
    {
        admob_mannager.Instance.ShowInstantiate();
        Time.timeScale = 0;
        LevelFailedobj.SetActive(true);
        pauseImge.color = Color.clear;
        PauseButton.SetActive(false);
        enemyText.SetActive(false);
        ZooomButton.SetActive(false);
        ShowHealth.SetActive(false);
        fireButton.SetActive(false);

    }
}
