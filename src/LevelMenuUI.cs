/*
 * Builds the level list at Start. It instantiates jmlLvl copies of lvlPrefab under lvlParent and
 * initializes each Level with its number, a title, cycled sprites, a cycled description and a logo
 * count. Level 1 is marked open before the buttons are built, so it always shows as unlocked.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class LevelMenuUI : MonoBehaviour {

	//Level
	public Sprite[] bgSprites;
	public Sprite[] iconSprites;

	public Sprite bgLock;
	public Sprite iconLock;
	public Sprite iconClear;

	public ScrollRect scrollR;

	public GameObject lvlPrefab;
	public GameObject lvlParent;
	public int jmlLvl;
	private int jumlahLogo;

	void Start () {
		ObscuredPrefs.SetInt ("IsOpen1", 1);
		for (int i =0; i< jmlLvl; i++) {
			GameObject go = Instantiate (lvlPrefab) as GameObject;
			go.transform.parent = lvlParent.transform;
			go.name = "Level_" + (i+1);
			// Every level gets 50 logos except the last, which gets 49. With jmlLvl 10, levels 1
			// to 9 have 50 and level 10 has 49.
			if (i < jmlLvl - 1) {
				jumlahLogo = 50;
			} else {
				jumlahLogo = 49;
			}
			Level lvlInfo = go.GetComponent<Level>();
			
			// The sprites wrap by modulo over their arrays. The descriptions repeat every 12
			// levels: level 13 has i = 12, and 12 % 12 + 1 = 1 gives the first text.
			lvlInfo.InitiateData(i+1, "LEVEL "+(i+1), 
			                     bgSprites[i%bgSprites.Length],
			                     iconSprites[i%iconSprites.Length],
			                     GenerateDescLvl(i%12+1),
			                     bgLock,
			                     iconLock,
			                     iconClear,
								 jumlahLogo);
		}
		
		// A value of 1 puts the vertical scrollbar at the top of the list.
		scrollR.verticalScrollbar.value = 1;

		Resources.UnloadUnusedAssets ();
	}

	void OnDisable() {
	}
	
	private string GenerateDescLvl(int lvlNum){
		string txt = null;
		
		switch(lvlNum){
		case 1: txt = "It's just too easy"; break;
		case 2: txt = "Sure can beat this level"; break;
		case 3: txt = "Aah! I'm confused!"; break;
		case 4: txt = "Hmm, need help here"; break;
		case 5: txt = "I know all these logos"; break;
		case 6: txt = "It's getting difficult now"; break;
		case 7: txt = "Is those logo ever exists?"; break;
		case 8: txt = "I must finish this level!"; break;
		case 9: txt = "Jeez, I'm in trouble"; break;
		case 10: txt = "Beautifull logos everywhere!"; break;
		case 11: txt = "These logo are so shiny!"; break;
		case 12: txt = "I'm a logo worm now"; break;

		// Start only passes values from 1 to 12.
		default: txt = "Fantastic levels!"; break;
		}
		
		return txt;
	}
}
