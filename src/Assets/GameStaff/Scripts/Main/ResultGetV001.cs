/*
 * Every frame, Update writes six values into five texts, such as LV 3, 40 / 100 and +50. The
 * values are set through the properties. The navigation methods restore the time scale, store the
 * scene to open in SystemStageV001.nextscene and load scene 2, the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultGetV001 : MonoBehaviour {
	public Text lvText;
	public Text expText;
	public Text goldText;
	public Text orbText;
	public Text expObtainedText;

	private int lvVal;
	private int expRemainingVal;
	private int expToNext;
	private int goldVal;
	private int orbVal;
	private int expObtainedVal;

	public int SetLvVal{get {return lvVal;} set {lvVal = value;}}
	public int SetExpRemainingVal{get {return expRemainingVal;} set {expRemainingVal = value;}}
	public int SetExpToNext{get {return expToNext;} set {expToNext = value;}}
	public int SetGoldVal{get {return goldVal;} set {goldVal = value;}}
	public int SetOrbVal{get {return orbVal;} set {orbVal = value;}}
	public int SetExpObtainedVal{get {return expObtainedVal;} set {expObtainedVal = value;}}

	void Update()
	{
		lvText.text = "LV " + lvVal;
		expText.text = expRemainingVal + " / " + expToNext;
		goldText.text = "+" + goldVal;
		orbText.text = "+" + orbVal;
		expObtainedText.text = "+" + expObtainedVal;
	}

	public void PlayEndAnimation()
	{
		goldVal = 0;
		expObtainedVal = 0;
	}

	public void ToMainMenu()
	{
		ToScene(0);
	}

	public void ToNextStage()
	{
		// The stage advances only below maxState, so on the last stage Next reloads that same
		// stage.
		if (SystemStageV001.subState < SystemStageV001.maxState) {
			SystemStageV001.subState++;
		}
		ToScene(1);
	}

	public void ToThisStage()
	{
		ToScene(1);
	}

	void ToScene(int scene)
	{
		// The time scale is reset first, so a scene left while paused does not start frozen.
		Time.timeScale = 1;
		SystemStageV001.nextscene = scene;
		Application.LoadLevelAsync(2);
	}
}
