using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_Script_Handler : MonoBehaviour {
	public GameObject objective_dailoug, objective_dailoug_sec, gp_1, gp_2, gp_3, loadingScreenObject, pause_dailoug, level_fail, level_complete;
	public GameObject[] totalLevels;
	public bool level_complete_or_fail_event, displayAdsOnce, level_complete_test, level_fail_test;
	public GameObject rate_us_dialoug;
	public int selectedLevel_Prefs, unlockedLevel_Prefs;
	public GameObject heliCheckpoints_level;
	public Tutorial_Helper_Script ths;
	public BelvaLia.PhysicsModel.HelicopterPhysicSettings hps;

	//Extra Mesh Objects
	public GameObject interactButton, weaponList, fireButton, ladder, fade_in_outEffect, directional_Light, player, waterBox, waterEmitter, waterBar, fireBar, water_fire_parent, rain, clock;

	//Extra Variables
	public bool valueDeductor, pickUp, fire;
	
	public CnControls.SimpleJoystick sj;

	public static Gameplay_Script_Handler _Gameplay_Script_Handler;


	private void Awake(){
		_Gameplay_Script_Handler = this;
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
		//enter Level data
		selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
		unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel", 1);
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		
		Debug.Log("Hide Banner and Log Screen Event Call Sent");
		ConsoliGSSUtills.logScreen("User started playing : "+selectedLevel_Prefs);
		ConsoliGSSUtills.hideBanner();
		if (selectedLevel_Prefs < totalLevels.Length)
			loadNextLevel (selectedLevel_Prefs);
		
		StartCoroutine (loadScreenDisplay());
	}
	IEnumerator loadScreenDisplay(){
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2);
		loadingScreenObject.SetActive (false);
		
		if (selectedLevel_Prefs ==2) {
			pickUp = true;
			ladder = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (5).gameObject;
		}else if (selectedLevel_Prefs == 6) {
			fire = true;
			player = GameObject.FindGameObjectWithTag ("Player");
			waterBox = player.transform.GetChild (6).gameObject;
			waterEmitter = waterBox.transform.GetChild (3).gameObject;
		}else if (selectedLevel_Prefs == 9) {
			rain.SetActive (true);
			clock.SetActive (true);
			RenderSettings.skybox = null;
		}else if (selectedLevel_Prefs == 12) {
			directional_Light.transform.eulerAngles = new Vector3 (-78f, -33f, -48f);
			fire = true;
			player = GameObject.FindGameObjectWithTag ("Player");
			clock.SetActive(true);
			waterBox = player.transform.GetChild (6).gameObject;
			waterEmitter = waterBox.transform.GetChild (3).gameObject;
			
		}
		display_objective_dailoug ();
	}

	public void changeSettings(){
		switch (selectedLevel_Prefs) {
		case 1:
			hps.TurnForce = 12;
			hps.ForwardForce = 50;
			hps.MaxHeigthUpForce = 250;
			hps.EngineForceMax = 60;
			break;
		case 2:
			hps.TurnForce = 12;
			hps.ForwardForce = 50;
			hps.MaxHeigthUpForce = 250;
			hps.EngineForceMax = 60;
			break;
		case 3:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		case 4:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		case 5:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		case 6:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		case 7:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		case 8:
			hps.TurnForce = 15;
			hps.ForwardForce = 75;
			hps.MaxHeigthUpForce = 500;
			hps.EngineForceMax = 60;
			break;
		}
	}

	public void interactButton_Handler(){
		interactButton.SetActive (false);
		hide_all_game_play_buttons ();
		if (pickUp) {
			hide_all_game_play_buttons ();
			ladder.SetActive (true);
			StartCoroutine (delayed_fade ());
			totalLevels [selectedLevel_Prefs].transform.GetChild (6).gameObject.SetActive (false);
			ladder.transform.GetChild (3).gameObject.SetActive (true);
		} else if (fire) {
			water_fire_parent.SetActive (true);
			waterBox.GetComponent<Animator> ().SetBool ("open_door", true);
			waterEmitter.SetActive (true);
			waterBox.transform.GetChild (4).gameObject.SetActive (true);
		}
	}

	public IEnumerator delayed_fade(){
		fade_in_outEffect.SetActive (true);
		fade_in_outEffect.GetComponent<Animator> ().SetBool ("Fade_in", true);
		yield return new WaitForSeconds (5);
		fade_in_outEffect.GetComponent<Animator> ().SetBool ("Fade_out", true);
		yield return new WaitForSeconds (1);
		fade_in_outEffect.SetActive (false);
		show_all_game_play_buttons ();
		if (selectedLevel_Prefs == 2) {
			ladder.SetActive (false);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ().isKinematic = false;
			secondaryObjective ("Return to base.");
		}
	}


	IEnumerator delayed_deducting_Values(float value){
		if (waterBar.GetComponent<Slider> ().value > 1 && fireBar.GetComponent<Slider> ().value > 1) {
			waterBar.GetComponent<Slider> ().value -= value;
			fireBar.GetComponent<Slider> ().value -= value;
			yield return new WaitForSeconds (1);
			valueDeductor = false;
		}
	}

	public void delayed_fire_extuishing(float value){
		
		if (!valueDeductor && waterBar.GetComponent<Slider> ().value > 1 && fireBar.GetComponent<Slider> ().value > 1) {
			valueDeductor = true;
			StartCoroutine (delayed_deducting_Values (value));
		} else if (waterBar.GetComponent<Slider> ().value < 1 && fireBar.GetComponent<Slider> ().value < 1) {
			show_all_game_play_buttons ();
			GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic=false;
			waterEmitter.SetActive (false);
			water_fire_parent.SetActive (false);
			waterBox.transform.GetChild (4).gameObject.SetActive (false);
			waterBox.GetComponent<Animator> ().SetBool ("close_door", true);
			waterBox.GetComponent<Animator> ().SetBool ("open_door", false);
			if (selectedLevel_Prefs == 6) {
				totalLevels [selectedLevel_Prefs].transform.GetChild (6).gameObject.SetActive (false);
				totalLevels [selectedLevel_Prefs].transform.GetChild (7).gameObject.SetActive (false);
				totalLevels [selectedLevel_Prefs].transform.GetChild (8).gameObject.SetActive (true);
				secondaryObjective ("Return to the base");
			} else if (selectedLevel_Prefs == 12) {
				totalLevels [selectedLevel_Prefs].transform.GetChild (6).gameObject.SetActive (false);
				totalLevels [selectedLevel_Prefs].transform.GetChild (7).gameObject.SetActive (false);
				totalLevels [selectedLevel_Prefs].transform.GetChild (8).gameObject.SetActive (true);
				totalLevels [selectedLevel_Prefs].transform.GetChild (9).gameObject.SetActive (true);
				totalLevels [selectedLevel_Prefs].transform.GetChild (10).GetComponent<TimeScript> ().Stop=true;
				clock.SetActive (false);
				secondaryObjective ("Pick Up the injured civilians");
			}
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape) && !level_complete_or_fail_event) {
			pause_game_play ();
		}
		if(level_complete_test){
			level_complete_test=false;
			level_complete_dailoug();
		}
		if(level_fail_test){
			level_fail_test=false;
			level_fail_dailoug();
		}
	}

	public void rateUSButton(){
		SoundManager_Script._instance.buttonClickSound ();
		ConsoliAds.Instance.LogScreen ("User Rated from Gameplay");
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
	}
	public void hide_all_game_play_buttons(){
		
		sj.OnPointerUp (null);
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}

	public void show_all_game_play_buttons(){
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}
	
	void display_objective_dailoug(){
			objective_dailoug.SetActive (true);
			objective_text ();
	}
	void objective_text(){
		
		if (selectedLevel_Prefs == 1) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "VIP Transport under protocol. Let's transport the executive";
		} else if (selectedLevel_Prefs == 2) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Rescue the civilan and take him to the hospital";
		} else if (selectedLevel_Prefs == 3) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Prisoner transport! Let's complete the flight in no time";
		} else if (selectedLevel_Prefs == 4) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Let's reach the accident spot and help the victim";
		} else if (selectedLevel_Prefs == 5) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Take out the criminals over the rooftop of a building";
		} else if (selectedLevel_Prefs == 6) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "A building nearby is on fire, reach there and extinguish fire";
		} else if (selectedLevel_Prefs == 7) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Presidential transport! Show him the protocol he wants";
		} else if (selectedLevel_Prefs == 8) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Take out the criminals with your shooting skills";
		} else if (selectedLevel_Prefs == 9) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Rescue the victim on your police helicopter";
		} else if (selectedLevel_Prefs == 10) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Another shooting battle ? Let's do it";
		} else if (selectedLevel_Prefs == 11) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Terrorist need a secure transport! Let's move to the prison";
		} else if (selectedLevel_Prefs == 12) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Rescue the building on fire!";
		} else if (selectedLevel_Prefs == 13) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "A shooting challenge for you! Let's finish it off";
		} else if (selectedLevel_Prefs == 14) {
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "A shooting challenge for you! Let's finish it off";
		}
	}
	public void secondaryObjective(string text){
		objective_dailoug_sec.SetActive (true);
		objective_dailoug_sec.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = text;
	}
	public void ok_Secondary(){
		objective_dailoug_sec.SetActive (false);
	}
	public void sprite_nextDisplay(bool show, int childNum){
		if (childNum < heliCheckpoints_level.transform.childCount) {
			heliCheckpoints_level.transform.GetChild (childNum).gameObject.SetActive (show);
		} else if (childNum == heliCheckpoints_level.transform.childCount) {
			//Fire Help

			if(selectedLevel_Prefs==5 || selectedLevel_Prefs==8 || selectedLevel_Prefs==10 || selectedLevel_Prefs==13 || selectedLevel_Prefs==14){
				fireButton.SetActive(true);
				weaponList.SetActive(true);
			}else if(selectedLevel_Prefs == 1 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 11){
				totalLevels[selectedLevel_Prefs].transform.GetChild(6).gameObject.GetComponent<BoxCollider>().enabled = true;
			}

			totalLevels [selectedLevel_Prefs].transform.GetChild (5).gameObject.SetActive (true);
		}
	}

	public void Ok_dailoug_pressed(){
		objective_dailoug.SetActive (false);
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.buttonClickSound ();
		StartCoroutine (disable_game_play_buttons_on_start (2));
	}
	IEnumerator disable_game_play_buttons_on_start(float disable_time){
		yield return new WaitForSeconds (disable_time);
		show_all_game_play_buttons ();
	}

	public IEnumerator Enemies_Destroyed(){
		yield return new WaitForSeconds (2);
		level_complete_dailoug ();
	}

	public void pause_game_play(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Stop();
		}

		Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
		ConsoliGSSUtills.showAd (3);
		
		hide_all_game_play_buttons ();
		
		Time.timeScale = 0.0000001f;
		pause_dailoug.SetActive (true);
	}

	public void resume_game_play(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		show_all_game_play_buttons ();

		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
	}

	public void restart_game_play(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			if (SoundManager_Script._instance.levelFailed_OR_Completed()) {
				SoundManager_Script._instance.levelFail_Or_CompleteSound_Stop ();
			}
		}
		
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	public void home(){
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.buttonClickSound ();
		
		Time.timeScale = 1;
		SceneManager.LoadScene (1);

	}
	public void next_button_pressed(){
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			if (SoundManager_Script._instance.levelFailed_OR_Completed()) {
				SoundManager_Script._instance.levelFail_Or_CompleteSound_Stop ();
			}
		}
		if (selectedLevel_Prefs < totalLevels.Length - 1) {
			PlayerPrefs.SetInt ("Selected_level", PlayerPrefs.GetInt ("Selected_level", 1) + 1);
			selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level", 1);
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		} else {
			home();
		}
	}

	public void not_now_rate(){
		if (SoundManager_Script._instance != null)
			SoundManager_Script._instance.buttonClickSound ();
		rate_us_dialoug.SetActive (false);
		level_complete.SetActive (true);

	}

	public void level_fail_dailoug(){
		if (!level_complete_or_fail_event) {
			ConsoliGSSUtills.logScreen ("User Failed LevelNo : "+selectedLevel_Prefs);
			level_complete_or_fail_event = true;
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelFail);
			}
			hide_all_game_play_buttons ();

			#if UNITY_ANDROID || UNITY_EDITOR
			Handheld.Vibrate();
			#endif
			level_fail.SetActive (true);
			Time.timeScale = 0.0000001f;
			//Load Ads


			showAds();
		}
	}
	public void level_complete_dailoug(){
		if (!level_complete_or_fail_event) {
			level_complete_or_fail_event = true;
			totalLevels [selectedLevel_Prefs].transform.GetChild (5).gameObject.SetActive (false);
			ConsoliGSSUtills.logScreen ("User Completed LevelNo : "+selectedLevel_Prefs);
			if (PlayerPrefs.GetInt ("Selected_level", 1) == PlayerPrefs.GetInt ("unlockLevel", 1)) {
				PlayerPrefs.SetInt ("unlockLevel", PlayerPrefs.GetInt ("unlockLevel", 1) + 1);
				unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel", 1);			
			}
			#if UNITY_ANDROID || UNITY_EDITOR
			Handheld.Vibrate ();
			#endif
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelComplete);
			}
			hide_all_game_play_buttons ();
			
			if (PlayerPrefs.GetInt ("Selected_level", 1) == 3 && PlayerPrefs.GetInt ("rateDialoug_show") != 1) {
				PlayerPrefs.SetInt ("rateDialoug_show", 1);
				rate_us_dialoug.SetActive (true);
			} else {
				rate_us_dialoug.SetActive (false);
				level_complete.SetActive (true);
			}
			
			showAds();
		}
	}

	void loadNextLevel(int levelNumber){
		totalLevels [levelNumber].SetActive (true);
	}

	void showAds(){
	
		if(!displayAdsOnce){
			displayAdsOnce=true;
			PlayerPrefs.SetInt("ChartBoastPart",1);

			Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
			ConsoliGSSUtills.showAd (2);
		}

	}
}
