/*
 * Drives the main menu: it moves the player between the main panel, the stage list and the level
 * panels, opens a quit prompt and a help panel, and starts a level. Start hides the help, loading,
 * quit, stage and level panels and resets the shared statics; after that, button callbacks and
 * Update change what is shown. The static Number records how deep the player is, and Update uses
 * it so that Escape steps back one layer per press. Level buttons store their number in the static
 * levelSelected before loading a scene. PlayButtonFunction reads saved PlayerPrefs to decide which
 * level locks to hide.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public GameObject StagesObject;
	public GameObject PalyButton;	//To Hide or Show// 
	public GameObject BackButton;		//To Hide or Show//
	public GameObject levelPanel;			//To Show Stages On This level panel1//
	public GameObject levelPanel2;		//To Show Stages On This level panel2//
	public GameObject levelPanel3;		//To Show Stages On This level panel3//
	public GameObject[] level;
    public GameObject [] lockedLevels; 
	public GameObject levels_container1;
	public GameObject levels_container2;
	/// <summary>
	/// Static, so the chosen level outlives the scene load that follows a level button; it holds 12
	/// until a button sets it.
	/// </summary>
	public static int levelSelected = 12;

	/// <summary>
	/// Menu depth read by Update on Escape: 0 means the main panel, 1 the stage list, 2 a level
	/// panel. Start resets it to 0, and the play and back buttons move it by one.
	/// </summary>
	public static int Number;
	public GameObject QuitePanel;
	public GameObject MainPanel;
	/// <summary>
	/// True while the quit panel is open; EscapeButton flips it and NoButton clears it.
	/// </summary>
	public static  bool onoff ;
	
	public GameObject Deletebutto;
	public GameObject UnlockButto;

	public GameObject soundon;
	public GameObject soundoff;
	public GameObject Musicoff;
	public GameObject Musicon;
	public GameObject help;
	public GameObject More;
	public GameObject Loading;

	/// <summary>
	/// Set by a level button so that every following Update shows the Loading object.
	/// </summary>
	private bool loadscen ;
	public GameObject HelpPanel;

	private TouchScript.Gestures.TapGesture tg;
	private TouchScript.Gestures.TapGesture tg1;

	private ButtonClickSound bcs;

	// Use this for initialization
	void Start () {

		admob_mannager.Instance.Showbanner ();
		// timeScale is global and survives scene loads, so it is reset here in case the previous
		// scene left the game slowed or stopped.
		Time.timeScale = 1;
		// Needs an object tagged ClickSound with a ButtonClickSound component; otherwise this line
		// throws, and every later button sound call would fail as well.
		bcs = GameObject.FindWithTag ("ClickSound").GetComponent<ButtonClickSound>();
		HelpPanel.SetActive (false);
		// Statics keep their values from earlier visits to this scene, so the depth and the quit
		// flag are reset here.
		Number = 0;
	    onoff = false;
		loadscen = false;
		Loading.SetActive (false);
		QuitePanel.SetActive (false);
		StagesObject.SetActive (false);
		BackButton.SetActive (false);       // Here All where They will disactive
		levelPanel.SetActive (false);
		levelPanel2.SetActive (false);
		levelPanel3.SetActive (false);
	}

	/// <summary>
	/// Exactly one of the two level containers is shown; next and back swap them.
	/// </summary>
	public void next(){  
		levels_container1.SetActive(false);
		levels_container2.SetActive(true);
		}
	
	public void back(){
		levels_container1.SetActive(true);
		levels_container2.SetActive(false);
		}
	
	public void one(){
		// Each level button plays the click, stores its number in levelSelected, sets loadscen so
		// Update shows the loading overlay, and then loads a scene; up to Twenty the scene build
		// index matches the number.
		bcs.PlayButtonSound();
		levelSelected = 1;
		loadscen = true;
		Application.LoadLevel(1);
		}
	public void two(){
		bcs.PlayButtonSound();
		levelSelected = 2;
		loadscen = true;
		Application.LoadLevel(2);
		}
	public void three(){
		bcs.PlayButtonSound();
		levelSelected = 3;
		loadscen = true;
		Application.LoadLevel(3);
		}
	public void four(){
		bcs.PlayButtonSound();
		levelSelected = 4;
		loadscen = true;
		Application.LoadLevel(4);
		}
	public void five(){
		bcs.PlayButtonSound();
		levelSelected = 5;
		loadscen = true;
		Application.LoadLevel(5);
		}
	public void six(){
		bcs.PlayButtonSound();
		levelSelected = 6;
		loadscen = true;
		Application.LoadLevel(6);
		}
	public void seven(){
		bcs.PlayButtonSound();
		levelSelected = 7;
		loadscen = true;
		Application.LoadLevel(7);
		}
	public void eight(){
		bcs.PlayButtonSound();
		levelSelected = 8;
		loadscen = true;
		Application.LoadLevel(8);
		}
	public void Nine(){
		bcs.PlayButtonSound();
		levelSelected = 9;
		loadscen = true;
		Application.LoadLevel(9);
		}
	public void Ten(){
		bcs.PlayButtonSound();
		levelSelected = 10;
		loadscen = true;
		Application.LoadLevel(10);
		}
	public void Eleven(){
		bcs.PlayButtonSound();
		levelSelected = 11;
		loadscen = true;
		Application.LoadLevel (11);
		}
	public void Twevle(){
		bcs.PlayButtonSound();
		levelSelected = 12;
		loadscen = true;
		Application.LoadLevel(12);
		}
	public void Thirteen(){
		bcs.PlayButtonSound();
		levelSelected = 13;
		loadscen = true;
		Application.LoadLevel(13);
		}
	public void Fourteen(){
		bcs.PlayButtonSound();
		levelSelected = 14;
		loadscen = true;
		Application.LoadLevel(14);
		}
	public void Fifteen(){
		bcs.PlayButtonSound();
		levelSelected = 15;
		loadscen = true;
		Application.LoadLevel(15);
		}
	public void sixteen(){
		bcs.PlayButtonSound();
		levelSelected = 16;
		loadscen = true;
		Application.LoadLevel(16);
		}
	public void sevteen(){
		bcs.PlayButtonSound();
		levelSelected = 17;
		loadscen = true;
		Application.LoadLevel(17);
		}
	public void Eighteen(){
		bcs.PlayButtonSound();
		levelSelected = 18;
		loadscen = true;
		Application.LoadLevel(18);
		}
	public void Ninteen(){
		bcs.PlayButtonSound();
		levelSelected = 19;
		loadscen = true;
		Application.LoadLevel(19);
		}
	public void Twenty(){
		bcs.PlayButtonSound();
		levelSelected = 20;
		loadscen = true;
		Application.LoadLevel(20);
		}
	public void Twentyone(){
		bcs.PlayButtonSound();
		levelSelected = 21;
		loadscen = true;
		Application.LoadLevel(3);
	}
    public void TwentyTwo(){
		bcs.PlayButtonSound();
		levelSelected = 22;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentyThree(){
		bcs.PlayButtonSound();
		levelSelected = 23;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentyFour(){
		bcs.PlayButtonSound();
		levelSelected = 24;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentyFive(){
		bcs.PlayButtonSound();
		levelSelected = 25;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentySix(){
		bcs.PlayButtonSound();
		levelSelected = 26;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentySeven(){
		bcs.PlayButtonSound();
		levelSelected = 27;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentyEight(){
		bcs.PlayButtonSound();
		levelSelected = 28;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void TwentyNine(){
		bcs.PlayButtonSound();
		levelSelected = 29;
		loadscen = true;
		Application.LoadLevel(3);
	}
	public void Thirty(){
		bcs.PlayButtonSound();
		levelSelected = 30;
		loadscen = true;
		Application.LoadLevel(3);
	}
	
	// Update is called once per frame
	void Update () {
		if(loadscen)
		{
			Loading.SetActive(true);
		}
		// The three checks run in sequence, not as else-if, so their order matters. At depth 2
		// only the last check matches. At depth 1 the decrement to 0 happens after the depth-0
		// check, so one press moves back exactly one layer. If the depth-0 check came last,
		// leaving the stage list would also open the quit panel.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Number==0)
			{
                
				// At the top level Escape toggles the quit panel instead of changing depth.
				EscapeButton();
			}
			if(Number==1)
			{
				Number--;
				bcs.PlayButtonSound();
				StagesObject.SetActive(false);
				BackButton.SetActive(false);
				MainPanel.SetActive(true);
			}
			if(Number == 2)
			{
				Number = Number -1;
				bcs.PlayButtonSound();
				StagesObject.SetActive(true);
				BackButton.SetActive(true);
				levelPanel.SetActive(false);
				levelPanel2.SetActive(false);
				levelPanel3.SetActive(false);
				MainPanel.SetActive(false);
			}
		}
	}

	public void EscapeButton()
	{
		// Opening hides the play, help and more buttons and all four sound and music buttons;
		// closing restores them.
		if (onoff == false)
		{
			
			QuitePanel.SetActive(true);
			bcs.PlayButtonSound();				
			PalyButton.SetActive (false);
			help.SetActive(false);
			More.SetActive(false);
			soundon.SetActive(false);
			soundoff.SetActive(false);
			Musicoff.SetActive(false);
			Musicon.SetActive(false);
		  onoff = true;
		}
		else
		{
			QuitePanel.SetActive(false);
			bcs.PlayButtonSound();
			PalyButton.SetActive (true);
			help.SetActive(true);
			More.SetActive(true);
			// Sound and Music default to 1 when unset. With a value of 1 the soundoff button is
			// shown, otherwise soundon, and music works the same way.
			if(PlayerPrefs.GetInt("Sound",1) == 1)
			{
				soundon.SetActive(false);
				soundoff.SetActive(true);
			}
			else
			{
				soundon.SetActive(true);
				soundoff.SetActive(false);
			}
			if(PlayerPrefs.GetInt("Music",1) == 1)
			{
				Musicon.SetActive(false);
				Musicoff.SetActive(true);
			}
			else
			{
				Musicon.SetActive(true);
				Musicoff.SetActive(false);
			}
		onoff = false;
		}
	}
	
	public void YesButton()
	{
		bcs.PlayButtonSound();
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}
	
	public void NoButton()
	{
		// Closes the quit panel directly instead of toggling, so the result does not depend on
		// what onoff held.
		onoff = false;
		bcs.PlayButtonSound();
		QuitePanel.SetActive(false);
		PalyButton.SetActive (true);
		help.SetActive(true);
		More.SetActive(true);
		// The sound and music buttons follow the settings, as when EscapeButton closes the panel.
		soundon.SetActive(PlayerPrefs.GetInt("Sound",1) != 1);
		soundoff.SetActive(PlayerPrefs.GetInt("Sound",1) == 1);
		Musicoff.SetActive(PlayerPrefs.GetInt("Music",1) == 1);
		Musicon.SetActive(PlayerPrefs.GetInt("Music",1) != 1);
	}

	public void PlayButtonFunction()
	{
		bcs.PlayButtonSound();
		// Moves depth from 0 to 1 so that Escape returns to the main panel.
		Number = Number + 1;
        
       int savedLevel = PlayerPrefs.GetInt("level");
		
       print("value1" +savedLevel);
		// This unlocks the first savedLevel entries, but never more than 12. If "level" is missing it reads
		// as 0. For example, savedLevel = 3 hides lockedLevels[0] to [2]. lockedLevels[i] is the lock of
		// level i + 2, so it is also hidden when key "level(i + 2)" holds i + 2: "level2" = 2 opens
		// lockedLevels[0], as "level" = 1 does. The array needs 12 elements.
		for(int  i =0 ; i< 12 ; i++)
		{
            // The loop only hides locks and never shows them again, so locks hidden here stay
            // hidden until the scene reloads, even after LockeDelete.
            if(i<(savedLevel) || PlayerPrefs.GetInt("level" + (i + 2)) == i + 2)
				lockedLevels[i].SetActive(false);			
		}
		StagesObject.SetActive (true);
		BackButton.SetActive (true);  // Active Back button
		MainPanel.SetActive (false);
	}
	public void LockeDelete()
	{
		bcs.PlayButtonSound();
		// Removes every key, including Sound, Music and "level", so they fall back to their
		// defaults (1, 1 and 0) on the next read.
		PlayerPrefs.DeleteAll ();
	}
	public void UnlockButton()
	{
		bcs.PlayButtonSound();
		// Each value equals the number in its key, which is what the lock loop checks, so this
		// opens lockedLevels[0] to [10]. lockedLevels[11] still needs "level" of 12 or more, since
		// no "level13" is written.
		PlayerPrefs.SetInt ("level2",2);
		PlayerPrefs.SetInt ("level3",3);
		PlayerPrefs.SetInt ("level4" ,4);
		PlayerPrefs.SetInt ("level5" ,5);
		PlayerPrefs.SetInt ("level6" ,6);
		PlayerPrefs.SetInt ("level7" ,7);
		PlayerPrefs.SetInt ("level8" ,8);
		PlayerPrefs.SetInt ("level9" ,9);
		PlayerPrefs.SetInt ("level10" ,10);
		PlayerPrefs.SetInt ("level11" ,11);
		PlayerPrefs.SetInt ("level12" ,12);
	}
	public void BackButtonFunction()
	{
		bcs.PlayButtonSound();
		// Returns depth from 1 to 0, matching the Escape path at depth 1.
		Number = Number - 1;
	    StagesObject.SetActive (false);
		BackButton.SetActive (false);       // Here All where They will disactive
		MainPanel.SetActive (true);
	}
	
	public void MoreButton()
	{
		bcs.PlayButtonSound();
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}
	
	public void HelpButton()
	{
		bcs.PlayButtonSound();
		// Number is not changed, so Escape while help is open acts as on the main panel and
		// toggles the quit panel.
		HelpPanel.SetActive (true);
		MainPanel.SetActive (false);
	}
	public void CloseButton()
	{
		bcs.PlayButtonSound();
		HelpPanel.SetActive (false);
		MainPanel.SetActive (true);
	}
	
	public void BackButtonSecondFunction()
	{
		// Same effect as Escape at depth 2: it goes back from a level panel to the stage list.
		Number = Number - 1;
		bcs.PlayButtonSound();
		StagesObject.SetActive (true);
		BackButton.SetActive (true);       // Here All where They will disactive
		levelPanel.SetActive (false);
		levelPanel2.SetActive (false);
		levelPanel3.SetActive (false);
		MainPanel.SetActive (false);
	}
}
