/*
 * Alternates two hand images and two effect images every 0.2 seconds while its coroutine runs;
 * initialization starts it and Clear stops it. Each tick swaps which sprite each hand shows. It
 * also moves one effect to its stored local position and parks the other at -9999, -9999.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusBreakControllerV001 : MonoBehaviour {
	public Image[] hand;
	public Image[] effect;
	public Sprite[] allHand;

	bool set;

	public void initialization()
    {
		StartCoroutine("PlayAnimation");
	}

	public void Clear()
    {
		StopCoroutine("PlayAnimation");
    }

	IEnumerator PlayAnimation()
	{
		while (true)
		{
			SetAnimation();

			yield return new WaitForSeconds(0.2f);
		}
	}

	void SetAnimation()
    {
		if (set)
        {
			hand[0].sprite = allHand[1];
			hand[1].sprite = allHand[0];

			effect[0].transform.localPosition = effect[0].GetComponent<MyRectLocalPosV001>().GetLocalPos;
			effect[1].transform.localPosition = new Vector3(-9999, -9999);

			set = false;
        }
        else
        {
			hand[0].sprite = allHand[0];
			hand[1].sprite = allHand[1];

			effect[0].transform.localPosition = new Vector3(-9999, -9999);
			effect[1].transform.localPosition = effect[1].GetComponent<MyRectLocalPosV001>().GetLocalPos;

			set = true;
        }
	}
}
