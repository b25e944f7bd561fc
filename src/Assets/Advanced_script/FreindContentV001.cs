/*
 * Fills one leaderboard row. Rank -1 shows dashes for rank, wave and time but still sets the
 * picture and name. Time is shown with two decimals, so 12.345 becomes 12.35.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreindContentV001 : MonoBehaviour
{
	public Text rankText;
	public RawImage pictureImage;
	public Text nameText;
	public Text waveText;
	public Text timeText;

	public void RefreshContent(int rank, Texture picture, string name, int wave, float time)
	{
		pictureImage.texture = picture;
		nameText.text = name;
		if (rank == -1)
		{
			rankText.text = "-";
			waveText.text = "-";
			timeText.text = "-";
		}
		else
		{
			rankText.text = rank.ToString();
			waveText.text = wave.ToString();
			timeText.text = time.ToString("N2");
		}
	}
}
