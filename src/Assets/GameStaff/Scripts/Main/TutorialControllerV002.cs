/*
 * SetTutorial puts the description and icon at index state from the TutorialLiberyV001 on this
 * object into the panel and in-game text, then hides the in-game object; CompleteTutorialText
 * later swaps that text for completeText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialControllerV002 : MonoBehaviour {
	public Text descriptionText;
	public Image icon;
	public GameObject tutorialInGame;
	public Text inGameText;
	public string completeText;

	private TutorialLiberyV001 tutorialLibery;

	public void SetTutorial(int state)
	{
		tutorialLibery = GetComponent<TutorialLiberyV001>();
		descriptionText.text = tutorialLibery.description[state];
		icon.sprite = tutorialLibery.icon[state];
		inGameText.text = tutorialLibery.description[state];
		tutorialInGame.SetActive(false);
	}

	public void CompleteTutorialText()
	{
		inGameText.text = completeText;
	}
}
