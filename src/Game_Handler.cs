using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Shows the logo in play and checks the answers given for it. The answer of a logo is its texture name
/// after the first underscore ("3_circle" is "circle").
/// </summary>
public class Game_Handler : MonoBehaviour {

	public static int currentLevel;
	public static int jumlahLogo;

	public WordDatabase wordDatabase;
	public PlayUI playUI;
	public Image logo;

	void Awake () {
		currentLevel = ObscuredPrefs.GetInt("CurrentLevel");
	}

	void Start () {
		int solved = ObscuredPrefs.GetInt("LevelWord" + currentLevel);
		logo.enabled = solved < jumlahLogo;
		if(logo.enabled)
		{
			logo.sprite = wordDatabase.image[solved];
		}
	}

	public void CheckAnswer(string answer)
	{
		int solved = ObscuredPrefs.GetInt("LevelWord" + currentLevel);
		if(solved < jumlahLogo && answer.ToLower() == LogoAnswer(solved).ToLower())
		{
			ObscuredPrefs.SetInt("LevelWord" + currentLevel, solved + 1);
			ObscuredPrefs.SetInt("CompletedLogo" + currentLevel, solved + 1);
			ObscuredPrefs.SetInt("SemuaCompleted", ObscuredPrefs.GetInt("SemuaCompleted") + 1);
			GlobalValue.AddScore(1);
			playUI.SoundRightAnswer();
			GameServices.gameServices.CheckAchievement();

			if(solved + 1 == jumlahLogo)
			{
				ObscuredPrefs.SetInt("IsOpen" + (currentLevel + 1), 1);
				GameObject.Find("Scripts").GetComponent<MainMenuUI>().ShowNotif();
			}
		}
		else
		{
			playUI.WrongAnswer();
		}
	}

	string LogoAnswer(int index)
	{
		string logoName = wordDatabase.image[index].texture.name;
		return logoName.Substring(logoName.IndexOf("_") + 1);
	}
}
