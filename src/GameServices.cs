/*
 * Keeps one GameObject alive across scene loads that connects to Google Play in Awake and reacts
 * to the connection result. On success it submits the stored "Score" to the leaderboard and sets
 * the static IsConnect flag. ShowLeaderboard and ShowAchievement read that flag and show a "You
 * must Login" toast when it is false. CheckAchievement unlocks achievements from thresholds on the
 * stored "SemuaCompleted" count.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameServices : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; later copies see it non-null and destroy themselves.
	/// </summary>
	public static GameServices gameServices = null;
	public static bool IsConnect;

	private void Awake(){
		if (gameServices == null) {
			DontDestroyOnLoad (gameObject);
			gameServices = this;
		}
		else if (gameServices != this){
			Destroy (gameObject);
			return;
		}

		// Only the kept instance subscribes the handler and connects; a duplicate has returned above.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		SA_Singleton<GooglePlayConnection>.Instance.Connect ();

	}

	// Use this for initialization
	void Start () {
		// Looks the object up by its scene name, so the GameObject must be named exactly
		// "GameServices".
		GameObject.Find ("GameServices").GetComponent<GameServices> ().SubmitScore ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CheckAchievement()
	{
		// Each threshold is tested separately, so a count of 250 unlocks the 25, 100 and 200
		// achievements in one call.
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 25) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_25_ID");
		}
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 100) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_100_ID");
		}
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 200) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_200_ID");
		}
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 500) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_500_ID");
		}
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 1000) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_1000_ID");
		}
		if (ObscuredPrefs.GetInt ("SemuaCompleted") >= 1800) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_1800_ID");
		}
	}

	/// <summary>
	/// Receives the result of the Connect call made in Awake; the score is submitted before
	/// IsConnect becomes true.
	/// </summary>
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
			SubmitScore ();
			IsConnect = true;
		} else {
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Login Failed", 3);
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
	}

	public void ShowLeaderboard()
	{
		if (IsConnect) {
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById ("YOUR_LEADERBOARD_ID");
		} else {
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("You must Login", 3);
		}
	}

	public void SubmitScore()
	{
		// Does not check IsConnect, so Start submits even when no connection result has arrived
		// yet.
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", ObscuredPrefs.GetInt("Score"));
	}

	public void ShowAchievement()
	{
		if (IsConnect) {
			SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
		} else {
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("You must Login", 3);
		}
	}
}
