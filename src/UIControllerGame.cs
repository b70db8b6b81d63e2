/*
 * Runs one level's round: the static flags and counters shared with the parts and turrets, the
 * HUD, the end panel and the money reward. StartGame sets isGameStart. FixedUpdate then hides the
 * pre-round buttons and recomputes score and reward each physics step. It also saves a new best
 * score at once. When a part raises isPlayerEnd, FixedUpdate counts down and calls StopGame, which
 * pays the reward and shows the end panel. RestartGame and GoMenu may show an interstitial ad on
 * every third exit.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIControllerGame : MonoBehaviour
{
	public string LVLName;
	public GameObject PanelMain, PanelShopSkin, PanelShopCar;
	public GameObject BTNStart;
	public GameObject BTNStop;
	public GameObject BTNR;
	public GameObject BTNL;
	public GameObject BTNW;
	public GameObject EndPanel;
	public GameObject MainBTN;
	public GameObject EditorBTN;

	public GameObject NewRecordText;
	public GameObject CountDown;

	public static bool isGameStart, isGameStop, isPlayerEnd;

	public Text MoneyText, ScoreText, BestScoreText, UshibText, PerelomText, FullScoreText, MoneyWin;

	public static int ScoreGame, ScoreGamePlay, Perelomov, Ushibov, WinMoney;

	int timer;
	float timer2 = 4;
	int bestScore;


	void Start ()
	{
		// Turns off collisions between these layer pairs, given by index, for the whole scene.
		Physics2D.IgnoreLayerCollision(9,9);
		Physics2D.IgnoreLayerCollision(10,10);
		Physics2D.IgnoreLayerCollision(8,11);

		isGameStart = false;
		isGameStop = false;
		isPlayerEnd = false;
		WinMoney = Ushibov = Perelomov = ScoreGamePlay = ScoreGame = 0;
		bestScore = PlayerPrefs.GetInt ("BestScore" + LVLName);

		PanelMain.SetActive (true);
		EndPanel.SetActive (false);
		PanelShopCar.SetActive (false);
		PanelShopSkin.SetActive (false);
		BTNStop.SetActive (false);
		NewRecordText.SetActive (false);
		MainBTN.SetActive (true);

		BTNStart.SetActive (true);
		BTNR.SetActive (true);
		BTNL.SetActive (true);
		EditorBTN.SetActive (true);

		BTNW.SetActive (true);

	}

	public void ShowIn ()
	{
		if (Appodeal.isLoaded (Appodeal.INTERSTITIAL)) {
			Appodeal.show (Appodeal.INTERSTITIAL);
			PlayerPrefs.SetInt ("ADS", 0);
		}
	}


	void FixedUpdate ()
	{
		if (isGameStart) {
			BTNStop.SetActive (true);

			BTNStart.SetActive (false);
			BTNR.SetActive (false);
			BTNL.SetActive (false);
			BTNW.SetActive (false);
			EditorBTN.SetActive (false);
		}

		MoneyText.text = PlayerPrefs.GetInt ("Money").ToString ();
		// Example: 2 Perelom, 3 Ushib and 40 play points give 2*150 + 3*15 + 40 = 385.
		ScoreGame = Perelomov * 150 +
		Ushibov * 15 +
		ScoreGamePlay;

		// Play points above 100 are halved by integer division. So 120 pays 60 and 101 pays 50,
		// while exactly 100 pays 100.
		if (ScoreGamePlay > 100) {
			WinMoney = Perelomov * 2 +
			Ushibov * 3 +
			ScoreGamePlay / 2;
		} else {
			WinMoney = Perelomov * 2 +
			Ushibov * 3 +
			ScoreGamePlay;
		}

		if (PlayerPrefs.GetInt ("BestScore" + LVLName) < ScoreGame) {
			PlayerPrefs.SetInt ("BestScore" + LVLName, ScoreGame);
		}

		// A saved language of 1 selects the English labels; any other value shows the Russian
		// ones.
		if (PlayerPrefs.GetInt ("language") == 1) {
			ScoreText.text = "Score: " + ScoreGame.ToString ();
			BestScoreText.text = "Best: " + PlayerPrefs.GetInt ("BestScore" + LVLName).ToString ();

		} else {
			ScoreText.text = "Счет: " + ScoreGame.ToString ();
			BestScoreText.text = "Лучший: " + PlayerPrefs.GetInt ("BestScore" + LVLName).ToString ();
		}

		if (isPlayerEnd) {
			// timer2 starts at 4, so the label shows 4 for one step, then 3, 2 and 1. When timer2
			// drops below 1 the cast gives 0 and StopGame runs on that step. isPlayerEnd is then
			// cleared, so StopGame runs only once.
			if (timer2 > 0) {
				timer = (int)timer2;
				PanelMain.SetActive (false);
				CountDown.SetActive (true);
				if (timer >= 1) {
					CountDown.GetComponent<Text> ().text = timer.ToString ();
				}
				timer2 -= 1 * Time.deltaTime;
			}
			if (timer == 0) {
				CountDown.SetActive (false);
				StopGame ();
				isPlayerEnd = false;
			}
		}
	}

	/// <summary>
	/// ADS counts exits: 0 and 1 go up by one, and 2 tries an ad. ShowIn sets it back to 0 only
	/// when an ad was shown, so an ad that has not loaded is tried again on the next exit.
	/// </summary>
	void ShowAds ()
	{
		if (PlayerPrefs.GetInt ("ADS") == 2) {
			ShowIn ();
		} else {
			PlayerPrefs.SetInt ("ADS", PlayerPrefs.GetInt ("ADS") + 1);
		}
	}

	public void StartGame ()
	{
		isGameStart = true;
	}

	/// <summary>
	/// isGameStop stops further scoring by the parts and any reaction from TNT or the turrets. Each
	/// call adds the reward to the saved Money.
	/// </summary>
	public void StopGame ()
	{
		isGameStart = false;
		isGameStop = true;


		PerelomText.text = Perelomov.ToString ();
		UshibText.text = Ushibov.ToString ();
		FullScoreText.text = ScoreGame.ToString ();
		// The Redactor level pays a flat 50 instead of the computed WinMoney.
		if (LVLName == "Redactor") {
			WinMoney = 50;
			MoneyWin.text = WinMoney.ToString ();
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + WinMoney);
		} else {
			MoneyWin.text = WinMoney.ToString ();
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + WinMoney);
		}

		EndPanel.SetActive (true);
		PanelMain.SetActive (false);

		// The best score is saved live, so the round is compared with the best it started with.
		if (bestScore < ScoreGame) {
			NewRecordText.SetActive (true);
			NewRecord.isNewRecord = true;
		}
	}

	public void OpenShopSkin ()
	{
		PanelShopSkin.SetActive (true);
		PanelMain.SetActive (false);
	}

	public void CloseShopSkin ()
	{
		PanelShopSkin.SetActive (false);
		PanelMain.SetActive (true);
	}

	public void OpenShopCar ()
	{
		PanelShopCar.SetActive (true);
		PanelMain.SetActive (false);
	}

	public void CloseShopCar ()
	{
		PanelShopCar.SetActive (false);
		PanelMain.SetActive (true);
	}

	public void RestartGame ()
	{
		ShowAds ();
		SceneManager.LoadScene (LVLName);
	}

	public void GoMenu ()
	{
		// The scene change goes through SplashUpDown's static fields; unlike RestartGame, nothing
		// here calls SceneManager.
		SplashUpDown.LoadedScene = "MainMenu";
		SplashUpDown.startTimer = true;
		ShowAds ();
	}
}
