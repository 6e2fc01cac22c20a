/*
 * Drives the gameplay HUD and two sliding panels, the level target screen and the recipe book.
 * Score, coins, timer and customer counts are forwarded to their own components, and a time-over
 * event goes to GameManager. A panel is shown by activating its parent and tweening it to
 * targetScreenPositions[0], and hidden by tweening it to [1] and then deactivating the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManagerGamePlayScript : MonoBehaviour {
	[Header("Scripts")]
	public Coins coins;
	public Score score;
	public CustomerUI customerUi;
	public Timer timer;

	[Header("GameObjects")]
	public GameObject targetScreen;
	public GameObject recipieBook;
	public GameObject[] targetScreenPositions;

	[Header("UI Stuff")]
	public Text levelText;
	public Text totalCustomerText;
	public Text targetCustomerText;
	public Text totalTimeText;
	public Text levelTextNumber;

	void Start () {

	}

	public void setLevelNumberText (int number) {
		levelText.text = ("Level " + number);
	}

	public void addCoins(int coinsOfCustomer,int tip){
		coins.addCoins(coinsOfCustomer,tip);
	}

	public void addScore(int scoreOfCustomer){
		score.addScore(scoreOfCustomer);
	}

	public void subtractCoins(int coinsOfCustomer)
	{
		coins.subtractCoins(coinsOfCustomer);
	}

	public void startTimeOfLevel(int time){
		timer.runClock (time);
	}

	public void timeOverDoGameComplete(){
		GameManager.instance.timeOverDoGameComplete ();
	}

	public void setTotalCustomerText(int totalCustomers){
		customerUi.setTotalcustomers (totalCustomers);
	}

	public int getEarnedCoins(){
		
		return coins.earnedCoins;

	}

	public int getTip(){
		return coins.earnedTip;
	}

	public void updateCustomerCounter(){
		customerUi.updateCustomer ();
	}

	/// <summary>
	/// Fills the screen from GameManager and the saved level time; for example, a stored 90 reads
	/// "90 Sec" and an unset key reads "0 Sec". Time freezes only once the 0.3 second slide
	/// finishes.
	/// </summary>
	public void showTargetScreen(){
		levelTextNumber.text = "Level " + GameManager.instance.levelNumber;
		totalCustomerText.text = GameManager.instance.totalCustomersOfLevel.ToString();
		targetCustomerText.text = GameManager.instance.targetCustomers.ToString();
		totalTimeText.text =( PlayerPrefs.GetInt(GameConstants.selectedLevelTime,0)).ToString() + " Sec";

		SoundManager.instance.popDownSound(1f);

		targetScreen.transform.parent.gameObject.SetActive(true);
		LeanTween.moveY(targetScreen,targetScreenPositions[0].transform.position.y,0.3f).setOnComplete(() =>{
			Time.timeScale = 0f;
		});
	}

	/// <summary>
	/// Time is restored first and any running tween on the screen is cancelled, so a slide-in still
	/// in flight cannot freeze the game again after Play. The game starts only once the panel has
	/// slid away and been hidden.
	/// </summary>
	public void clickOnPlayButton(){
		Time.timeScale = 1f;
		LeanTween.cancel(targetScreen);
		SoundManager.instance.buttonsSound (1f);
		SoundManager.instance.popUpSound (1f);


		LeanTween.moveY(targetScreen,targetScreenPositions[1].transform.position.y,0.3f).setOnComplete(() =>{
           targetScreen.transform.parent.gameObject.SetActive(false);
			GameManager.instance.startGame();
		});

	}

	public void stopTime(){
		timer.stopTime ();
	}

	public void openRecipieBook(){
		Tutorial.instance.doOffTutorial();
		SoundManager.instance.buttonsSound (1f);
		SoundManager.instance.popDownSound(1f);
		recipieBook.transform.parent.gameObject.SetActive (true);
		// Moves on every axis, unlike the target screen, which moves only on Y.
		LeanTween.move(recipieBook,targetScreenPositions[0].transform.position,0.3f).setOnComplete(() =>{
			Time.timeScale = 0f;
		});
	}

	public void clickOnCrossButton(){
        Time.timeScale = 1f;
        LeanTween.cancel(recipieBook);
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popDownSound(1f);
		LeanTween.move(recipieBook,targetScreenPositions[1].transform.position,0.3f).setOnComplete(() =>{
			recipieBook.transform.parent.gameObject.SetActive(false);
		});
	}

    public void clickOnHomeButtonFromTargetScreen(){
        // The time scale is reset before loading scene index 0, so the next scene does not start
        // frozen.
        Time.timeScale = 1f;
        SoundManager.instance.buttonsSound(1f);
        ConsoliGSSUtills.logScreen("Home Button Clicked From Target Screen");
        Application.LoadLevel(0);

    }
}
