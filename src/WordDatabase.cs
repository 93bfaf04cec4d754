/*
 * Loads the current level's logo sprites from Resources and orders them by the number before the
 * first underscore in each texture name. It then publishes their count as Game_Handler.jumlahLogo.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class WordDatabase : MonoBehaviour {
	
	public Sprite[ ] image;
	int levelWord;
	
	void Start () {

		levelWord = ObscuredPrefs.GetInt("LevelWord" + Game_Handler.currentLevel) + 1;
		
		image = (from go in Resources.LoadAll<Sprite>("Level" + Game_Handler.currentLevel) select go).
			OrderBy(go => getNumber(go.texture.name)).ToArray();

		for(int i = 0 ; i < image.Length ;i ++)
		{
			print(image[i].texture.name.ToUpper() + " index " + i);
		}

		Game_Handler.jumlahLogo = image.Length;

	}
	
	void Update () {
		
	}
	
	void SortImage()
	{
		System.Collections.IComparer byImage = new ImagesLogo();
		
		System.Array.Sort(image, byImage);
		
		foreach(var obj in image)
		{
			Debug.Log("obj = " + obj.name);
		}
		
	}
	
	int getNumber(string name)
	{
		// "12_name" gives 12. A name without an underscore makes Substring throw, and a
		// non-numeric prefix makes int.Parse throw.
		return int.Parse((name.Substring(0, name.IndexOf("_"))));
	}
	
	public class ImagesLogo : System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare(object x, object y)
		{
			// Unlike getNumber, this parses the whole texture name as an integer.
			return (new System.Collections.CaseInsensitiveComparer()).Compare(int.Parse(((Sprite)x).texture.name),
			                                                                  int.Parse(((Sprite)y).texture.name));
		}
	}
	
}
