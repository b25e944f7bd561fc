/*
 * Fills an intro card for the upcoming stage from the static SystemStageV001 state. Refresh is the
 * entry point and must run before the helpers, because it fetches the IntroLiberyV001 sprite lists
 * they read. subState holds the world in its tens and the level in its units. Levels 5 and 10 of
 * worlds 1 to 5 show a fixed boss portrait and the item row, and other levels pick a random
 * profile.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(IntroLiberyV001))]
public class IntroSettingV001 : MonoBehaviour {
	public Image profile;
	public Text textStage;
	public Text description;
	public GameObject itemObject;
	public Image[] itemAble;
	public Text[] itemVal;

	private IntroLiberyV001 introLibery;
	void RandomProfile()
	{
		// Random.Range with int bounds excludes the upper bound, so any index can come up.
		// allProfile needs at least one sprite.
		int x = Random.Range (0, introLibery.allProfile.Length);
		profile.sprite = introLibery.allProfile [x];
	}
	/// <summary>
	/// itemVal needs at least two entries. The scale set here stays on the portrait, because
	/// RandomProfile does not reset it.
	/// </summary>
	void SetText(string val1, string val2,int bossProfile,float size)
	{
		itemObject.SetActive (true);
		itemVal [0].text = "X " + val1;
		itemVal [1].text = "X " + val2;
		profile.sprite = introLibery.allBossProfile [bossProfile];
		profile.transform.localScale = new Vector3 (size,size,size);
	}
	public void Refresh()
	{
		introLibery = GetComponent<IntroLiberyV001> ();
		// For example, subState 14 gives world 14/10+1 = 2 and level 14%10+1 = 5, shown as "2-5".
		string stageValue=(SystemStageV001.subState/10+1)+"-"+(SystemStageV001.subState%10+1);
		textStage.text = "STAGE : " + stageValue;
		itemObject.SetActive (false);
		// Tutorial and Endless replace the label, but the portrait choice below still follows
		// subState.
		if (SystemStageV001.gameMode == GameMode.Tutorial) {
			textStage.text = "STAGE : TUTORIAL";
		}else if (SystemStageV001.gameMode == GameMode.Endless) {
			textStage.text = "STAGE : ENDLESS";
		}
		// For worlds 6 and above no branch matches, so the portrait and its scale stay as they
		// were.
		if (SystemStageV001.subState / 10 + 1 == 1) {
			if (SystemStageV001.subState % 10 + 1 == 5) {
				SetText ("1", "1000",0,1.3f);
			} else if (SystemStageV001.subState % 10 + 1 == 10) {
				SetText ("1", "1000",1,1.0f);
			} else {
				RandomProfile ();
			}
		} else if (SystemStageV001.subState / 10 + 1 == 2) {
			if (SystemStageV001.subState % 10 + 1 == 5) {
				SetText ("1", "1000",2,1.0f);
			} else if (SystemStageV001.subState % 10 + 1 == 10) {
				SetText ("1", "1000",3,1.3f);
			} else {
				RandomProfile ();
			}
		} else if (SystemStageV001.subState / 10 + 1 == 3) {
			if (SystemStageV001.subState % 10 + 1 == 5) {
				SetText ("1", "1000",1,1.0f);
			} else if (SystemStageV001.subState % 10 + 1 == 10) {
				SetText ("1", "1000",4,1.3f);
			} else {
				RandomProfile ();
			}
		} else if (SystemStageV001.subState / 10 + 1 == 4) {
			if (SystemStageV001.subState % 10 + 1 == 5) {
				SetText ("1", "1000",3,1.3f);
			} else if (SystemStageV001.subState % 10 + 1 == 10) {
				SetText ("1", "1000",5,1.3f);
			} else {
				RandomProfile ();
			}
		} else if (SystemStageV001.subState / 10 + 1 == 5) {
			if (SystemStageV001.subState % 10 + 1 == 5) {
				SetText ("1", "1000",4,1.3f);
			} else if (SystemStageV001.subState % 10 + 1 == 10) {
				SetText ("1", "1000",6,1.0f);
			} else {
				RandomProfile ();
			}
		} 
		if (SystemStageV001.gameMode == GameMode.Tutorial) {
			description.text = "FOLLOW TUTORIAL";
		}else if (SystemStageV001.gameMode == GameMode.Endless) {
			// 5 * 10 makes this read "DEFEAT", a line break, then "50 WAVE".
			description.text = "DEFEAT\n" + (5 * 10) + " WAVE";
		} else if (SystemStageV001.subState % 10 + 1 == 5 || SystemStageV001.subState % 10 + 1 == 10) {
			description.text = "DEFEAT\nTHE BOSS";
		} else {
			description.text = "CLEAR ALL MONSTER";
		}
	}
}
