/*
 * Switches menu states in two phases driven by Update. SetTo starts a switch: first, every panel
 * of the current entry slides together out to x = ±limitScreen. One frame later, the new entry's
 * left panels slide in one after another from the left while its right panels do the same from the
 * right. Home positions come from each panel's MyRectLocalPosV001, and the entries come from
 * MainMenuLiberyV001 on the same object.
 */
using UnityEngine;

public class ShowFinalWaveV001 : MonoBehaviour {
	public float speedSet;
	public float limitScreen;
	private MainMenuLiberyV001 mainmenuLibery;

	int index;
	int currentIndex;
	bool setTo;
	bool finish;
	int currentLeft;
	int currentRight;
	float rateLeft;
	float rateRight;

	public bool GetFinish{get {return finish;}}
	public bool GetSetTo{get {return setTo;}}

	void Awake()
	{
		mainmenuLibery = gameObject.GetComponent<MainMenuLiberyV001>();
	}
	void Start()
	{
		ResetScreen ();
	}
	/// <summary>
	/// In the frame after slide-out ends, finish is true and setTo is still set; clearing both
	/// starts slide-in on the next frame. When slide-in ends, setTo is already false, so the
	/// component stays idle.
	/// </summary>
	void Update () {
		if (!finish) {
			SetScreen (setTo,index);
		} else if (setTo == true) {
			setTo = false;
			finish = false;
		}
	}
	void SetScreen(bool turn,int index)
	{
		if (turn == true) {
			// Both sides move on rateLeft, and Vector3.Lerp clamps it at 1, so the last step lands
			// exactly at ±limitScreen. With speedSet 5 and 1/30 s frames, the rate rises by 1/6
			// per frame, about six frames in all.
			rateLeft += speedSet * Time.deltaTime;
			for (int i = 0; i < mainmenuLibery.menuIndexList [currentIndex].leftSide.Length; i++) {
				Vector3 localPos = mainmenuLibery.menuIndexList [currentIndex].leftSide [i].GetComponent<MyRectLocalPosV001> ().GetLocalPos;
				mainmenuLibery.menuIndexList [currentIndex].leftSide [i].localPosition = Vector3.Lerp (localPos, new Vector3 (0 - limitScreen, localPos.y, 0), rateLeft);
			}
			for (int i = 0; i < mainmenuLibery.menuIndexList [currentIndex].rightSide.Length; i++) {
				Vector3 localPos = mainmenuLibery.menuIndexList [currentIndex].rightSide [i].GetComponent<MyRectLocalPosV001> ().GetLocalPos;
				mainmenuLibery.menuIndexList [currentIndex].rightSide [i].localPosition = Vector3.Lerp (localPos, new Vector3 (0 + limitScreen, localPos.y, 0), rateLeft);
			}
			if (rateLeft >= 1) {
				rateLeft = 0;
				currentIndex = index;
				finish = true;
			}
		} else {
			// Each side slides one panel at a time on its own rate, so two left panels take about
			// twice as long as one. A side with no panels counts as done at once.
			if (currentLeft < mainmenuLibery.menuIndexList [index].leftSide.Length) {
				if (SlideIn (mainmenuLibery.menuIndexList [index].leftSide [currentLeft], 0 - limitScreen, ref rateLeft)) {
					currentLeft++;
				}
			}
			if (currentRight < mainmenuLibery.menuIndexList [index].rightSide.Length) {
				if (SlideIn (mainmenuLibery.menuIndexList [index].rightSide [currentRight], 0 + limitScreen, ref rateRight)) {
					currentRight++;
				}
			}
			if (currentLeft >= mainmenuLibery.menuIndexList [index].leftSide.Length && currentRight >= mainmenuLibery.menuIndexList [index].rightSide.Length) {
				currentLeft = 0;
				currentRight = 0;
				finish = true;
			}
		}
	}
	/// <summary>
	/// Advances rate by one step. Once rate reaches 1, it snaps the panel to its home position,
	/// resets rate to 0 and returns true.
	/// </summary>
	bool SlideIn(RectTransform side, float fromX, ref float rate)
	{
		Vector3 localPos = side.GetComponent<MyRectLocalPosV001> ().GetLocalPos;
		rate += speedSet * Time.deltaTime;
		if (rate < 1) {
			side.localPosition = Vector3.Lerp (new Vector3 (fromX, localPos.y, 0), localPos, rate);
			return false;
		}
		side.localPosition = localPos;
		rate = 0;
		return true;
	}
	/// <summary>
	/// Parks every panel of every entry at ±limitScreen, keeping y and setting z to 0, and marks
	/// the component idle on index 0. It is called from Start, so the entries must be filled by
	/// then.
	/// </summary>
	public void ResetScreen()
	{
		for (int indexList = 0; indexList < mainmenuLibery.menuIndexList.Length;indexList++) {
			for (int i = 0; i < mainmenuLibery.menuIndexList [indexList].leftSide.Length; i++) {
				mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition = new Vector3 (0 - limitScreen, mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition.y, 0);
			}
			for (int i = 0; i < mainmenuLibery.menuIndexList [indexList].rightSide.Length; i++) {
				mainmenuLibery.menuIndexList [indexList].rightSide [i].localPosition = new Vector3 (0 + limitScreen, mainmenuLibery.menuIndexList [indexList].rightSide [i].localPosition.y, 0);
			}
		}
		index = 0;
		currentIndex = 0;
		currentLeft = 0;
		currentRight = 0;
		rateLeft = 0;
		rateRight = 0;
		setTo = false;
		finish = true;
	}
	/// <summary>
	/// Ignored while a switch is running, so a second request during an animation is dropped.
	/// </summary>
	public void SetTo(int getInt)
	{
		if (finish == true) {
			setTo = true;
			index = getInt;
			finish = false;
		}
	}
}
