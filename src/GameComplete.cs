/*
 * Drives the end-of-level dialogues for both outcomes. levelCompleted and levelFailed each save
 * the star result and slide their dialogue in with LeanTween. Once the slide ends, they start
 * three coroutines that flicker random numbers before showing the real coin, tip and total-score
 * values. countTotalScore then advances the ad counter and freezes time three seconds later. The
 * buttons restore Time.timeScale through commonThings and reload scene 0, leaving PlayerPrefs
 * flags for the menu to read, and rewarded videos report back through the ConsoliAds event that
 * giveRewardOnVideo handles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour
{

    [Header("GameObjects")]
	public GameObject levelCompleteDialogue;
	public GameObject levelFailDialogue;
	public GameObject newPosition ;
	/// <summary>
	/// Element 0 blinks on the complete dialogue and element 1 on the fail dialogue.
	/// </summary>
	public GameObject[] blinkingStars;
	public GameObject WatchVedioButton;

	[Header("UI Stuff")]
	public Sprite star ;
	public Image[] starImages;
	/// <summary>
	/// Each count-up coroutine writes the same value to both elements of its text array, one per
	/// dialogue; customersText instead uses index 0 for the complete dialogue and 1 for the fail
	/// dialogue.
	/// </summary>
	public Text[] earnedCoinsText;

	public Text[] totalCoinsText;
	public Text[] tipText;
	public Text[] customersText;


	[Header("Particles")]
	public ParticleSystem starsParticles;

	[Header("Animations")]
	public Animation levelCompleteAnimation;

	[Header("Other Variables")]
	public int earnedCoins;
	/// <summary>
	/// 0 makes a rewarded video double the coins; calickOnSkipLevelWatchVedio sets 1 so the same
	/// video skips the level instead, and nothing here sets it back.
	/// </summary>
	public int isLevelFailed;

	/// <summary>
	/// The event is static, so the handler is added here and removed in OnDestroy to stop it
	/// reaching this dialogue after the scene is reloaded.
	/// </summary>
	void Start()
	{
		// Set Callback events
		ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
	}

	void OnDestroy()
	{
		// Remove Callback events
		ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
	}


	public void levelCompleted(int stars,int coins,int tip)
	{
		earnedCoins=coins;
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelCompleteSound(1);
		PlayerPrefs.SetInt (GameConstants.levelStar + GameManager.instance.levelNumber, stars);
		// Fills the first stars images with the earned sprite; stars must not exceed
		// starImages.Length, and 0 leaves every image unchanged.
		for(int i=0;i<stars;i++)
		{
			starImages [i].sprite = star;
		}
		customersText [0].text = GameManager.instance.serveCustomers.ToString () + "/" + GameManager.instance.totalCustomersOfLevel.ToString();
		levelCompleteDialogue.transform.parent.gameObject.SetActive (true);

		// Counting starts only after the 0.3 s slide reaches newPosition's height, so the numbers
		// animate on a dialogue already in place.
		LeanTween.moveY (levelCompleteDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (()=>{

			levelCompleteAnimation.Play();
			StartCoroutine(countEarnedCoins(earnedCoins));
			StartCoroutine(countTotalScore());
			StartCoroutine(countTipCoins(tip));
			starsParticles.gameObject.SetActive(true);
		});

		LeanTween.alpha (blinkingStars [0].GetComponent<RectTransform> (), 1,0.3f).setLoopPingPong();

		ConsoliGSSUtills.logScreen("Level "+GameManager.instance.levelNumber+" Completed");

		// A completion clears the consecutive-fail flag, so the next failure hides the watch-video
		// button.
		PlayerPrefs.SetInt ("LevelFailedConsegtive", 0);
	}

	public void levelFailed(int earnedCoins,int tip)
	{
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelFailSound(1);
		PlayerPrefs.SetInt (GameConstants.levelStar + GameManager.instance.levelNumber, 0);
		customersText [1].text = GameManager.instance.serveCustomers.ToString () + "/" + GameManager.instance.totalCustomersOfLevel.ToString();
		levelFailDialogue.transform.parent.gameObject.SetActive (true);
		LeanTween.moveY (levelFailDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (()=>{

			StartCoroutine(countEarnedCoins(earnedCoins));
			StartCoroutine(countTotalScore());
			StartCoroutine(countTipCoins(tip));
		});

		// The flag is 1 only when the previous result was a failure. Example: win, fail (button
		// hidden), fail (shown), fail (shown).
		int failedConsegtive = PlayerPrefs.GetInt ("LevelFailedConsegtive", 0);
		if (failedConsegtive == 1) {
			WatchVedioButton.SetActive (true);
		}
		else {
			WatchVedioButton.SetActive (false);
		}
		PlayerPrefs.SetInt ("LevelFailedConsegtive", 1);


		LeanTween.alpha (blinkingStars [1].GetComponent<RectTransform> (), 1,0.3f).setLoopPingPong();


		ConsoliGSSUtills.logScreen("Level "+GameManager.instance.levelNumber+" failed");
	}

	/// <summary>
	/// Shows random values in [0, coins) every 0.05 s for about 20 steps, roughly one second of
	/// scaled time, then writes the exact amount; with coins 0, Random.Range(0,0) returns 0.
	/// </summary>
	IEnumerator countEarnedCoins(int coins)
	{
		float counter=1;
		while(true)
		{
			SoundManager.instance.coinsCountSound(0.5f);
			int randomNumber=UnityEngine.Random.Range(0,coins);
			earnedCoinsText[0].text = randomNumber.ToString();
			earnedCoinsText[1].text = randomNumber.ToString();
			counter-=0.05f;
			if(counter<=0)
			{
				break;
			}
			yield return new WaitForSeconds(0.05f);
		}

		earnedCoinsText[0].text =coins.ToString();
		earnedCoinsText[1].text =coins.ToString();
	}

	/// <summary>
	/// Works the same way as countEarnedCoins but for the tip, without the counting sound.
	/// </summary>
	IEnumerator countTipCoins(int tip)
	{
		float counter=1;
		while(true)
		{
			int randomNumber=UnityEngine.Random.Range(0,tip);
			tipText[0].text = randomNumber.ToString();
			tipText[1].text = randomNumber.ToString();
			counter-=0.05f;
			if(counter<=0)
			{
				break;
			}
			yield return new WaitForSeconds(0.05f);
		}

		tipText[0].text =tip.ToString();
		tipText[1].text =tip.ToString();
	}

	/// <summary>
	/// Skips the flicker when the stored score is 0 or less, but always writes the score, advances
	/// the ad counter and schedules the freeze, so both outcomes get these.
	/// </summary>
	IEnumerator countTotalScore()
	{
		int score = PlayerPrefs.GetInt (GameConstants.totalScore, 0);
		if(score>0) {
			float counter = 1;
			while (true) {

				SoundManager.instance.coinsCountSound(0.5f);
				int randomNumber = UnityEngine.Random.Range (0, score);
				totalCoinsText [0].text = randomNumber.ToString ();
				totalCoinsText [1].text = randomNumber.ToString ();
				counter -= 0.05f;
				if (counter <= 0) {
					break;
				}
				yield return new WaitForSeconds (0.05f);
			}
		}
		totalCoinsText [0].text = score.ToString ();
		totalCoinsText [1].text = score.ToString ();

		callAd ();
		StartCoroutine (stopGame (3));
	}

	public bool callRatingDialogue()
	{
		int dialogueConsegtive = PlayerPrefs.GetInt (GameConstants.dialogueCounter, 0);
		// Every third call shows the rate dialogue; the counter restarts at 0, so the cycle is
		// 1, 2, show.
		if (dialogueConsegtive == 2) {
			GameManager.instance.callRateDialogue();
			dialogueConsegtive = 0;
			PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueConsegtive);
			return true;
		} else {
			dialogueConsegtive++;
			PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueConsegtive);
			return false;
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the freeze lands after the counting animations; while
	/// timeScale is 0, scaled waits stop until commonThings sets it back to 1.
	/// </summary>
	IEnumerator stopGame(int wait)
	{
		yield return new WaitForSeconds (wait);
		Time.timeScale = 0;
	}


	/// <summary>
	/// The stored counter runs 1, 2, 3, and the call that finds 3 shows the ad and stores 1 again;
	/// from a fresh 0 the first ad comes on the fourth call, then every third call.
	/// </summary>
	public void callAd()
	{
		int adsConsegtive = PlayerPrefs.GetInt(GameConstants.adsCounter, 0);

		if(adsConsegtive==3)
		{
			ConsoliGSSUtills.showAd(2);
			adsConsegtive=0;
		}
		adsConsegtive++;
		PlayerPrefs.SetInt(GameConstants.adsCounter, adsConsegtive);
	}

	public void clickOnReplay()
	{
		commonThings ("Replay Button Clicked From Game Complete");
		// Flag 1 makes MainMenu.Start open level selection instead of the logo screen after scene
		// 0 loads.
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
		Application.LoadLevel(0);
	}

	public void clickOnHome()
	{
		commonThings ("Home Button Clicked From Game Complete");
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 0);
		ConsoliGSSUtills.showAd(1);
		Application.LoadLevel(0);
	}

	public void clickOnNext()
	{
		commonThings ("Next Button Clicked From Game Complete");
		// Unlocks the next level under the same key Level.playAnimations reads, and saves the next
		// level number as the scroll target.
		PlayerPrefs.SetInt (GameConstants.levelNumber + (GameManager.instance.levelNumber + 1), 1);
		PlayerPrefs.SetInt(GameConstants.scrolValueConstant,GameManager.instance.levelNumber+1);
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
		Application.LoadLevel(0);
	}
	public void clickOnWatch()
	{
		GameConstants.checkForWatchVideo="GameComplete";
		ConsoliGSSUtills.logScreen("Rewarded Video Button Pressed from Game Complete Dialogue");
		SoundManager.instance.buttonsSound(1);
		ConsoliGSSUtills.showRewardedVideo();
	}

	public void calickOnSkipLevelWatchVedio()
    {
		GameConstants.checkForWatchVideo="GameComplete";
		ConsoliGSSUtills.logScreen("Level Skiped WatchVideo Button Clicked");
		SoundManager.instance.buttonsSound (1);
		ConsoliGSSUtills.showRewardedVideo ();
		// Stays 1 for the rest of this object's life, so any later reward here also skips the
		// level.
		isLevelFailed = 1;
    }

	public void commonThings(string text)
	{
		// Undoes the freeze from stopGame; Time.timeScale carries across scene loads, so without
		// this the reloaded menu would start paused.
		Time.timeScale = 1;
		SoundManager.instance.buttonsSound(1);
		ConsoliGSSUtills.logScreen (text);
	}

	//Give Reward To Player AFter clicking on Watch video
	public void giveRewardOnVideo()
	{
		Debug.Log ("In Game Complete giveRewardOnVideo");
		// Give your reward to the player.
		if (GameConstants.checkForWatchVideo == "GameComplete") {
			Debug.Log ("In Game Complete Watch Video");
			if (isLevelFailed == 0) {
				int totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
				int doubledCoins = 2 * earnedCoins;
				earnedCoinsText [0].text = doubledCoins.ToString ();
				earnedCoinsText [1].text = doubledCoins.ToString ();
				SoundManager.instance.coinsCountSound (1);
				// The level already paid earnedCoins out, so adding them once more doubles them.
				totalCoins = totalCoins + earnedCoins;
				Debug.Log (totalCoins + " are total coins");
				PlayerPrefs.SetInt (GameConstants.totalCoins, totalCoins);
			}
			else {
				ConsoliGSSUtills.logScreen("Level Skiped");
				// Skipping writes the same unlock, scroll and level-screen keys as clickOnNext and
				// restores time scale before reloading scene 0.
				PlayerPrefs.SetInt (GameConstants.levelNumber + (GameManager.instance.levelNumber + 1), 1);
				PlayerPrefs.SetInt (GameConstants.scrolValueConstant, GameManager.instance.levelNumber + 1);
				PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
				Time.timeScale = 1;
				Application.LoadLevel (0);

			}
		}
	}

}
