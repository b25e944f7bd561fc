/*
 * Shows the tutorial once. The flag is cleared and saved at once, and after 1.1 seconds the main
 * menu switches to state 5 without a fade and bg appears.
 */
using UnityEngine;
using System.Collections;

public class CheckTutorialV001 : MonoBehaviour {

	public MainMenuControllerV001 mainmenu;
	public GameObject bg;

	IEnumerator Check()
	{
		yield return new WaitForSeconds(1.1f);
		mainmenu.SetToNotFade(5);
		bg.SetActive(true);
	}

	public void CheckTutorial()
	{
		if(SystemSetingV001.tutorial)
		{
			SystemSetingV001.tutorial = false;
			SystemSetingV001.Save();
			StartCoroutine(Check());
		}
	}
}
