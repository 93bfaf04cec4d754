/*
 * Runs a six-value coin slot. A spin picks a prize index, and a second later the texts are redrawn
 * so the prize shows in text slot 3. GetCoinVal reports that prize.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotMachine : MonoBehaviour {

	public Text[] arrayTextSlot;
	private int[] arraySlot;
	private int coinGet;
	private int indexSlotSel;

	public AudioClip roll;
	public AudioClip stop;

	int jumlahSpin;
	
	void Awake () {
		arraySlot = new int[6];

		arraySlot[0] = 2;
		arraySlot[1] = 5;
		arraySlot[2] = 7;
		arraySlot[3] = 10;
		arraySlot[4] = 20;
		arraySlot[5] = 50;

		indexSlotSel = 0;
		InitiateSlotText();
		
	}

	void Start()
	{

	}
	void Update () {

	}

	void OnDisable()
	{
		indexSlotSel = 0;
		InitiateSlotText();
	}

	public void InitiateSlotText()
	{
		// Rotates the values into the texts starting at slot 3 and wraps both indexes. For
		// example, with indexSlotSel 4, texts 3, 4, 5, 0, 1, 2 show 20, 50, 02, 05, 07, 10.
		int j = indexSlotSel;
		int k = 3;

		for(int i = 0; i < arraySlot.Length; i++)
		{
			if(k > arraySlot.Length-1)
				k -= arraySlot.Length;
			
			if(j > arraySlot.Length-1)
				j -= arraySlot.Length;

			arrayTextSlot[k].text = arraySlot[j].ToString("00");

			j++;
			k++;

		}
	}

	public void RandomSlot()
	{	
		if(jumlahSpin == 0)
		{
			// The first spin always awards 10, 20 or 50 coins, and later spins award 2, 5 or 7.
			indexSlotSel = UnityEngine.Random.Range(3, 6);
		}
		else
		{
			indexSlotSel = UnityEngine.Random.Range(0, 3);
		}
		coinGet = arraySlot[indexSlotSel];

		jumlahSpin++;

	}

	public void ButtonSpin()
	{
		StartCoroutine("StartSpinning");
	}

	IEnumerator StartSpinning()
	{
		RandomSlot();
		yield return new WaitForSeconds(1f);
		InitiateSlotText();
	}

	public int GetCoinVal()
	{
		return coinGet;
	}

	public void SFXRoll()
	{
		audio.clip = roll;
		audio.Play();
	}

	public void SFXStop()
	{
		audio.clip = stop;
		audio.Play();

	}

	
}
