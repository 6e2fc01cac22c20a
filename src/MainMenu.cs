/*
 * Main menu controller for scene 0. Start grants 400 starting coins once and opens either the logo
 * screen or level selection, based on the shouldLevelScreenActive flag the previous scene left. It
 * also sets the sound and music icons from stored flags, where 1 or a missing key means on and
 * shows sprite index 0. The logo animation drives the truck through two positions, then loops an
 * umbrella bounce until Play cancels it. Settings buttons fan out and fold back with matching 0.3
 * s tweens, and dialogues slide between dialoguePositions[0] on screen and [1] off screen.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[Header("GameObjects")]
	public GameObject truck;
	public GameObject[] truckPositions;
	public GameObject levelSelection;
	public GameObject settingsButtons;
	public GameObject exitDialogue;
	public GameObject[] buttonsPosition;
	public GameObject[] dialoguePositions;

	[Header("UI Stuff")]
	public Image umbrella;
	public Sprite[] umbrellaImages;

	public Image sound;
	public Image music;
	public Sprite[] soundImages;
	public Sprite[] musicImages;

	[Header("Other Variables")]
	public bool toggleSettings=false;
	

	// Use this for initialization
	void Start () {

		// isCoinsGivenToUser guards the grant, so totalCoins is set to 400 only on the first
		// launch.
		if (PlayerPrefs.GetInt (GameConstants.isCoinsGivenToUser, 0) == 0) {
			PlayerPrefs.SetInt (GameConstants.isCoinsGivenToUser, 1);
			PlayerPrefs.SetInt (GameConstants.totalCoins, 400);
		}

		if (PlayerPrefs.GetInt (GameConstants.shouldLevelScreenActive, 0) == 1) {
			levelSelection.SetActive (true);
			levelSelection.GetComponent<LevelManager> ().playAnimationsOfLevel ();
			transform.gameObject.SetActive (false);
		} else {
			startAnimationOfLogo ();
			levelSelection.SetActive (false);
			transform.gameObject.SetActive (true);
			  SoundManager.instance.changeTrack(SoundManager.instance.mainMenuMusic);
		}
			
		// Cleared right after reading, so a later start shows the logo screen unless a button sets
		// the flag again before reloading.
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive,0);

		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			sound.sprite = soundImages [0];
		} else {
			sound.sprite = soundImages [1];
		}

		if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
			music.sprite = musicImages [0];
		} else {
			music.sprite = musicImages [1];
		}
		ConsoliGSSUtills.showBanner ();
	}


	public void startAnimationOfLogo()
	{
		LeanTween.move (truck, truckPositions [0].transform.position, 1).setOnComplete (()=>{
			LeanTween.move (truck, truckPositions [1].transform.position, 1).setOnComplete (()=>{
				startAnimateUmbrella ();
			});
		});
	}

	/// <summary>
	/// Each bounce scales to 1.1 and back in 0.2 s steps and picks a random umbrella sprite at both
	/// ends. It restarts from its own completion callback, so it runs until LeanTween.cancel on the
	/// truck stops it.
	/// </summary>
	void startAnimateUmbrella()
	{
		LeanTween.scale (truck, new Vector3 (1.1f, 1.1f, 1.1f), 0.2f).setOnComplete (()=>{
			umbrella.sprite = umbrellaImages [UnityEngine.Random.Range (0, umbrellaImages.Length)];
			LeanTween.scale(truck, Vector3.one, 0.2f).setOnComplete(()=>{
				umbrella.sprite = umbrellaImages [UnityEngine.Random.Range (0, umbrellaImages.Length)];
				startAnimateUmbrella();
			});
		});
	}

	public void clickOnPlayButton()
	{
		SoundManager.instance.buttonsSound (1);
		ConsoliGSSUtills.logScreen ("Play Button Pressed");
		levelSelection.SetActive (true);
		transform.gameObject.SetActive (false);
		// Cancelling ends the looping bounce and any truck move before the truck is placed at
		// truckPositions[2].
		LeanTween.cancel (truck);
		truck.transform.position = truckPositions [2].transform.position;
		levelSelection.GetComponent<LevelManager> ().playAnimationsOfLevel ();
        SoundManager.instance.changeTrack(SoundManager.instance.levelSelectionMusic);
	}

	public void clickOnSettingsButton()
	{
		SoundManager.instance.buttonsSound (1);
		if (!toggleSettings) {
			toggleSettings = true;
			SoundManager.instance.popUpSound (1);
			// buttonsPosition needs at least as many entries as settingsButtons has children.
			for (int i = 0; i < settingsButtons.transform.childCount; i++) {
				settingsButtons.transform.GetChild (i).gameObject.SetActive (true);
				LeanTween.move (settingsButtons.transform.GetChild (i).gameObject, buttonsPosition [i].transform.position, 0.3f);
			}
		} else {
			moveButtonsBack ();
		}
	}

	void moveButtonsBack()
	{
		SoundManager.instance.buttonsSound (1);
		SoundManager.instance.popDownSound (1);
		toggleSettings = false;
		for (int i = 0; i < settingsButtons.transform.childCount; i++) {
			LeanTween.move (settingsButtons.transform.GetChild (i).gameObject, settingsButtons.transform.position, 0.3f);
			// Every child slides back to the parent, but the first child stays active; the rest
			// switch off after 0.3 s, matching the tween length.
			if (i != 0) {
				StartCoroutine (doOffObjects(settingsButtons.transform.GetChild (i).gameObject));
			}
		}
	}

	public void clickOnToggleSound()
	{
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			sound.sprite = soundImages [1];
			PlayerPrefs.SetInt (GameConstants.soundStatus, 0);
		} else {
			sound.sprite = soundImages [0];
			PlayerPrefs.SetInt (GameConstants.soundStatus, 1);
		}
		// Collapsing after the toggle also plays the button and pop-down sounds from
		// moveButtonsBack.
		moveButtonsBack ();
	}

	public void clickOnToggleMusic()
	{
		if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
			music.sprite = musicImages [1];
			PlayerPrefs.SetInt (GameConstants.musicStatus, 0);
			SoundManager.instance.stopMusic ();
		} else {
			music.sprite = musicImages [0];
			PlayerPrefs.SetInt (GameConstants.musicStatus, 1);
			SoundManager.instance.playMusic();
		}
		moveButtonsBack ();
	}

	public void clickOnAboutUsOrShop(GameObject dialogue)
	{
		SoundManager.instance.buttonsSound (1);
		SoundManager.instance.popDownSound (1);
		// The parent is activated first, so the dialogue is visible while it slides to
		// dialoguePositions[0].
		dialogue.transform.parent.gameObject.SetActive (true);
		LeanTween.move (dialogue, dialoguePositions [0].transform.position, 0.3f);
		moveButtonsBack ();
	}

	public void clickOnCrossOfDialogues(GameObject dialogue)
	{
		SoundManager.instance.buttonsSound (1);
		SoundManager.instance.popUpSound (1);
		// The parent is hidden only once the slide-out completes, so the dialogue is seen leaving.
		LeanTween.move (dialogue, dialoguePositions [1].transform.position, 0.3f).setOnComplete (()=>{
			dialogue.transform.parent.gameObject.SetActive(false);
		});
	}

	public void clickOnLinkButtons(string link)
	{
		SoundManager.instance.buttonsSound (1);
		Application.OpenURL (link);
	}

	IEnumerator doOffObjects(GameObject button)
	{
		yield return new WaitForSeconds (0.3f);
		button.SetActive (false);
	}

	public void clickOnHomeButton()
	{
		SoundManager.instance.changeTrack(SoundManager.instance.mainMenuMusic);
		SoundManager.instance.soundAudioSource.Stop ();
		SoundManager.instance.buttonsSound (1);
		ConsoliGSSUtills.logScreen ("Home Button pressed from level Selection");
		ConsoliGSSUtills.showAd (1);
		transform.gameObject.SetActive (true);
		levelSelection.SetActive (false);
		startAnimationOfLogo ();
		ConsoliGSSUtills.showBanner ();
	}

	void Update()
	{
		// Each Escape press reopens the exit dialogue and requests ad 0, even when the dialogue is
		// already open.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.instance.buttonsSound (1);
			ConsoliGSSUtills.logScreen ("Exit Ad Shown");
			exitDialogue.transform.parent.gameObject.SetActive (true);
			LeanTween.move(exitDialogue,dialoguePositions[0].transform.position,0.3f);
			ConsoliGSSUtills.showAd (0);
		}
	}

	public void clickOnPlayOn()
	{
		SoundManager.instance.buttonsSound (1);
		LeanTween.move (exitDialogue, dialoguePositions [1].transform.position, 0.3f).setOnComplete (()=>{
			exitDialogue.transform.parent.gameObject.SetActive(false);
		});
	}

	public void clickOnQuitButton()
	{
		SoundManager.instance.buttonsSound (1);
		Application.Quit ();
	}

}
