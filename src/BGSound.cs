using UnityEngine;

/// <summary>
/// Background music: fades in while fadeIn is true, out while it is false.
/// </summary>
public class BGSound : MonoBehaviour {

	public static bool fadeIn = true;

	void Start () {
		audio.Play();
	}

	void Update () {
		if(fadeIn)
		{
			audio.volume += Time.deltaTime;
		}
		else
		{
			audio.volume -= Time.deltaTime;
		}
	}
}
