/*
 * Holds the player's coin and score in static fields and animates the on-screen counters toward
 * target values. The static AddCoin, AddScore and MinCoin update the saved totals in ObscuredPrefs
 * immediately and set nextCoin or nextScore. Update then moves coin and score one step per frame
 * toward those targets. AddCoin also raises a flag that makes the next Update play coinClip once.
 * SetText, called from Start, loads the saved totals so the counters start there.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;


public class GlobalValue : MonoBehaviour {
	
	//Static variable
	public static int coin;
	public static int score;
	public static int nextCoin;
	public static int nextScore;
	public Text coinMenuBarText;
	public Text coinText;
	public Text scoreText;
	
	/// <summary>
	/// Static so the static AddCoin can request the sound. The next Update of an instance consumes
	/// it.
	/// </summary>
	private static bool coinSound;
	
	public AudioClip coinClip;
	
	void Start () {
		coinSound = false;
		SetText();
	}
	
	void Update () {
		if(coinSound)
		{
			audio.Stop();
			audio.clip = coinClip;
			audio.Play();
	
			coinSound = false;
		}
		// Moves one coin per frame, so coin 100 with nextCoin 130 takes 30 frames. When they are
		// equal, both branches run in the same frame, one adding and one subtracting, and the
		// value stays put.
		if(coin <= nextCoin)
		{
			coin ++;
			coinText.text = coin.ToString("n0");
			coinMenuBarText.text = coin.ToString("n0");
		}
		if(coin > nextCoin)
		{
			coin --;
			coinMenuBarText.text = coin.ToString("n0");
			coinText.text = coin.ToString("n0");
		}
		if(score <= nextScore)
		{
			score ++;
			scoreText.text = score.ToString("n0");
		}
		if(score > nextScore)
		{
			score --;
			scoreText.text = score.ToString("n0");
		}
	}
	
	public void SetText(){
		coin = ObscuredPrefs.GetInt("Coin");
		score = ObscuredPrefs.GetInt("Score");
		nextCoin = coin;
		nextScore = score;
		coinMenuBarText.text =	coin.ToString("n0");
		coinText.text =	coin.ToString("n0");
		scoreText.text = score.ToString("n0");
	}
	

	public static void AddCoin (int coinAdd){
		// Builds on the saved total, not on the animated coin, so calls in a row add up: a saved
		// 200 followed by AddCoin(30) and then AddCoin(100) gives 330.
		nextCoin = ObscuredPrefs.GetInt("Coin") + coinAdd;
		ObscuredPrefs.SetInt("Coin", nextCoin);
		coinSound = true;
	}
	
	public static void AddScore (int scoreAdd){
		nextScore = ObscuredPrefs.GetInt("Score") + scoreAdd;
		ObscuredPrefs.SetInt("Score", nextScore);
	}
	
	/// <summary>
	/// Unlike AddCoin, no coin sound is requested here.
	/// </summary>
	public static void MinCoin(int value){
		nextCoin = ObscuredPrefs.GetInt("Coin") - value;
		ObscuredPrefs.SetInt("Coin", nextCoin);
	}
}
