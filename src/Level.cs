/*
 * One level button on the selection map. playAnimations reads PlayerPrefs unlock and star keys to
 * show the level as locked, completed, or newest unlocked; the newest one glows and moves the
 * truck through levelManager. selectLevel copies this level's inspector settings into PlayerPrefs
 * and hands off to the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {

	[Header("Managers")]
	public LevelManager levelManager;

	[Header("GameObjects")]
	public GameObject starParent;
	public GameObject glow;
	public GameObject text;

	[Header("Variables")]
	public int levelNumber ;
	public int levelTime;
	public int stars;
	public int totalCustomers;
	public int targetCustomers;
	public int numberForGiveData;
	public int envoirmentEffect;
	public float valueOfScroll;
	public int numberOfItemsToUnlockByThisLevel;
	public int[] indexesOfUnlockingItem;

	[Header("UI Stuff")]
	public Sprite star;
	public Image[] starsImage;
	public Sprite completeLevelStone;
	public Sprite unlockLevelStone;

	void Start()
	{
	}

	public void playAnimations()
	{
		// Level 1 is always marked unlocked, so a fresh install has one playable level.
		PlayerPrefs.SetInt (GameConstants.levelNumber + 1, 1);
		if (PlayerPrefs.GetInt (GameConstants.levelNumber + levelNumber, 0) == 1) {
			text.SetActive (true);
			int stars=PlayerPrefs.GetInt(GameConstants.levelStar+levelNumber,0);
			starParent.SetActive (true);
			// The stored star count must stay between 0 and starsImage.Length.
			for(int i=0;i<stars;i++)
			{
				starsImage [i].sprite = star;
			}

			// If the next level is not yet unlocked, this is the furthest reachable level, and
			// this is the only branch that calls runTruckAnimation.
			if (PlayerPrefs.GetInt (GameConstants.levelNumber + (levelNumber + 1), 0) != 1) {
				
				glow.SetActive (true);
				glow.GetComponent<Animator> ().enabled = true;
				text.GetComponent<Text> ().color = Color.white;
				text.GetComponent<Outline> ().effectColor = Color.black;
				transform.GetComponent<Image> ().sprite = unlockLevelStone;
				levelManager.runTruckAnimation (levelNumber, valueOfScroll);
			} else {
				
				glow.SetActive (false);
				glow.GetComponent<Animator> ().enabled = false;
				text.GetComponent<Text> ().color = Color.blue;
				text.GetComponent<Outline> ().effectColor = Color.white;
				transform.GetComponent<Image> ().sprite = completeLevelStone;
			}

			transform.GetComponent<Button> ().enabled = true;
		} else {

			text.SetActive (true);
			text.GetComponent<Text> ().color = Color.gray;
			glow.SetActive (false);
			starParent.SetActive (false);
		}
		text.GetComponent<Text> ().text = levelNumber.ToString ();

		// Called each time the map shows, so the listener is removed before it is added again.
		transform.GetComponent<Button> ().onClick.RemoveListener (selectLevel);
		transform.GetComponent<Button> ().onClick.AddListener (selectLevel);
	}

	public void selectLevel()
	{
		ConsoliGSSUtills.hideBanner ();
		SoundManager.instance.buttonsSound (1);
		// The level number is stored zero-based, so level 1 is saved as 0.
		PlayerPrefs.SetInt (GameConstants.selectedLevelNumber, levelNumber - 1);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTime, levelTime);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTargetCustomers, targetCustomers);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTotalCustomers, totalCustomers);
		PlayerPrefs.SetInt (GameConstants.numberForGiveDataToGP, numberForGiveData);
		PlayerPrefs.SetInt (GameConstants.envoinmentEffectNumber, envoirmentEffect);
		PlayerPrefs.SetInt (GameConstants.levelNumberItemUnlock+levelNumber, numberOfItemsToUnlockByThisLevel);
		// indexesOfUnlockingItem needs at least numberOfItemsToUnlockByThisLevel entries. The key
		// is built by string concatenation, so level 3 with items 0 and 1 writes suffixes "30" and
		// "31".
		for(int i=0;i<numberOfItemsToUnlockByThisLevel;i++)
		{
			PlayerPrefs.SetInt (GameConstants.levelNumberItemUnlockIndex+levelNumber+i, indexesOfUnlockingItem[i]);
		}
		SoundManager.instance.soundAudioSource.Stop ();
		levelManager.LoadingScreen ();
	}
}
