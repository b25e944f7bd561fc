/*
 * Fills the card panel from gameStat.obtainedCard. The panel shows only when the list has entries,
 * and only image slots below the card count are shown and filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGetItemV001 : MonoBehaviour {
	public GameStatV001 gameStat;
	public GameObject cardPanel;
	public Image[] cardImage;
	public Text[] cardText;
	public Sprite[] cardSprite;

	public void ShowCard()
	{
		cardPanel.SetActive(gameStat.obtainedCard.Count > 0);
		for (int i = 0; i < cardImage.Length; i++) {
			cardImage[i].gameObject.SetActive(i < gameStat.obtainedCard.Count);
			if (i < gameStat.obtainedCard.Count) {
				// Card ids are one-based number strings: "0003" parses to 3 and picks
				// cardSprite[2].
				cardImage[i].sprite = cardSprite[int.Parse(gameStat.obtainedCard[i]) - 1];
				cardText[i].text = "CARD " + gameStat.obtainedCard[i];
			}
		}
	}
}
