/*
 * Drives a main menu whose items slide between the screen edges and their rest positions, one
 * RectTransform at a time per side. Each menuIndexList entry has leftSide and rightSide arrays.
 * ResetScreen parks every item offscreen at x = -limitScreen or +limitScreen, and
 * MyRectLocalPosV001.GetLocalPos gives each item's rest position. Start sets the Play state and
 * nothing here changes it, so Update runs PlayUpdate every frame. PlayUpdate alternates two
 * phases, sliding the current menu out and then the chosen menu in, and SetTo is ignored until the
 * running phase has finished.
 */
using UnityEngine;

public class InMainMenuControllerV001 : MonoBehaviour {
	public float speedSet;
	public float limitScreen;
	private MainMenuState mainmenuState;
	private MainMenuLiberyV001 mainmenuLibery;

	/// <summary>
	/// index is the menu to show next and currentIndex the menu on screen. setTo stays true while a
	/// slide-out is pending or running, and finish marks a completed phase.
	/// </summary>
	int index;
	int currentIndex;
	bool setTo;
	bool finish;
	/// <summary>
	/// Count of items already moved on each side in the current phase.
	/// </summary>
	int currentLeft;
	int currentRight;
	/// <summary>
	/// Lerp fraction of the item now moving on each side, reset to 0 as each item finishes.
	/// </summary>
	float rateLeft;
	float rateRight;

	void Start()
	{
		mainmenuState = MainMenuState.Play;
		mainmenuLibery=gameObject.GetComponent<MainMenuLiberyV001>();
		ResetScreen ();
		currentLeft = 0;
		currentRight = 0;
		finish = false;
		setTo = false;
		index = 0;
	}
	void Update () {
		if (mainmenuState == MainMenuState.FadeIn) {
			FadeInUpdate();
		}
		else if (mainmenuState == MainMenuState.Play) {
			
			PlayUpdate();
		}
		else if (mainmenuState == MainMenuState.FadeOut) {
			FadeOutUpdate();
		}
	}
	void FadeInUpdate()
	{
		
	}
	/// <summary>
	/// When finish is set and setTo is still true, a slide-out has just ended, and clearing both
	/// flags starts the slide-in on the next frame. finish with setTo false is the idle state.
	/// </summary>
	void PlayUpdate()
	{
		if (!finish) {
			SetScreen (setTo,index);
		} else {
			if (setTo == true) {
				setTo = false;
				finish = false;
			}
		}
	}
	void FadeOutUpdate()
	{
		
	}
	void SetScreen(bool turn,int index)
	{
		// Slide-out walks each side from its last element backwards. With 3 left items,
		// currentLeft 0, 1 and 2 map to elements 2, 1 and 0.
		if (turn == true) {
			if (currentLeft < mainmenuLibery.menuIndexList [currentIndex].leftSide.Length) {
				int indexList = mainmenuLibery.menuIndexList [currentIndex].leftSide.Length - 1 - currentLeft;
				// The fraction grows by speedSet per second. With speedSet 2 it reaches 1 after
				// 0.5 s, and Lerp, clamped at 1, then lands exactly on -limitScreen, so the next
				// frame takes the else branch and moves on to the next item.
				rateLeft += speedSet*Time.deltaTime;
				if (mainmenuLibery.menuIndexList [currentIndex].leftSide [indexList].localPosition.x > 0 - limitScreen) {
					mainmenuLibery.menuIndexList [currentIndex].leftSide [indexList].localPosition = Vector3.Lerp (mainmenuLibery.menuIndexList [currentIndex].leftSide [indexList].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0-limitScreen,mainmenuLibery.menuIndexList [currentIndex].leftSide [indexList].localPosition.y, 0), rateLeft);
				} else {
					rateLeft = 0;
					currentLeft++;
				}

			}
			if (currentRight < mainmenuLibery.menuIndexList [currentIndex].rightSide.Length) {
				int indexList = mainmenuLibery.menuIndexList [currentIndex].rightSide.Length - 1 - currentRight;
				rateRight += speedSet*Time.deltaTime;
				if (mainmenuLibery.menuIndexList [currentIndex].rightSide [indexList].localPosition.x < 0 + limitScreen) {
					mainmenuLibery.menuIndexList [currentIndex].rightSide [indexList].localPosition = Vector3.Lerp (mainmenuLibery.menuIndexList [currentIndex].rightSide [indexList].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0+limitScreen,mainmenuLibery.menuIndexList [currentIndex].rightSide [indexList].localPosition.y, 0), rateRight);
				} else {
					rateRight = 0;
					currentRight++;
				}

			}
			// Only when both sides are done does currentIndex switch to the requested menu. The
			// counters are reset here for the slide-in.
			if (currentLeft >= mainmenuLibery.menuIndexList [currentIndex].leftSide.Length && currentRight >= mainmenuLibery.menuIndexList [currentIndex].rightSide.Length) {
				rateLeft = 0;
				rateRight = 0;
				currentIndex = index;
				currentLeft=0;
				currentRight=0;
				finish = true;
			}
		} else {
			// Slide-in walks forward from element 0, lerping from the edge to the rest position.
			// An item counts as done once its x is no longer short of the rest x, and then its
			// Bound, if present, gets index 6.
			if (currentLeft < mainmenuLibery.menuIndexList [index].leftSide.Length) {
				rateLeft += speedSet*Time.deltaTime;
				if (mainmenuLibery.menuIndexList [index].leftSide [currentLeft].localPosition.x < mainmenuLibery.menuIndexList [index].leftSide [currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos.x) {
					mainmenuLibery.menuIndexList [index].leftSide [currentLeft].localPosition = Vector3.Lerp (new Vector3(0-limitScreen,mainmenuLibery.menuIndexList [index].leftSide [currentLeft].localPosition.y, 0), mainmenuLibery.menuIndexList [index].leftSide [currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateLeft);
				} else {
					SetAnimation(mainmenuLibery.menuIndexList [index].leftSide [currentLeft]);
					rateLeft = 0;
					currentLeft++;
				}

			}
			// Here rateRight only advances while the item still has to move.
			if (currentRight < mainmenuLibery.menuIndexList [index].rightSide.Length) {
				if (mainmenuLibery.menuIndexList [index].rightSide[currentRight].localPosition.x > mainmenuLibery.menuIndexList [index].rightSide[currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos.x) {
					rateRight += speedSet*Time.deltaTime;
					mainmenuLibery.menuIndexList [index].rightSide [currentRight].localPosition = Vector3.Lerp (new Vector3(0+limitScreen,mainmenuLibery.menuIndexList [index].rightSide [currentRight].localPosition.y, 0), mainmenuLibery.menuIndexList [index].rightSide [currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateRight);
				} else {
					SetAnimation(mainmenuLibery.menuIndexList [index].rightSide [currentRight]);
					rateRight = 0;
					currentRight++;
				}

			}
			if (currentLeft >= mainmenuLibery.menuIndexList [index].leftSide.Length && currentRight >= mainmenuLibery.menuIndexList [index].rightSide.Length) {
				rateLeft = 0;
				rateRight = 0;
				currentLeft=0;
				currentRight=0;
				finish = true;
			}
		}
	}
	/// <summary>
	/// Keeps each item's y and forces z to 0.
	/// </summary>
	void ResetScreen()
	{
		for (int indexList = 0; indexList < mainmenuLibery.menuIndexList.Length;indexList++) {
			for (int i = 0; i < mainmenuLibery.menuIndexList [indexList].leftSide.Length; i++) {
				Debug.Log("After"+mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition);
				mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition = new Vector3 (0 - limitScreen, mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition.y, 0);
				Debug.Log("Before"+mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition);
			}
			for (int i = 0; i < mainmenuLibery.menuIndexList [indexList].rightSide.Length; i++) {
				mainmenuLibery.menuIndexList [indexList].rightSide [i].localPosition = new Vector3 (0 + limitScreen, mainmenuLibery.menuIndexList [indexList].rightSide [i].localPosition.y, 0);
			}
		}
	}
	void SetAnimation(RectTransform rectObject)
	{
		if (rectObject.GetComponent<Bound> () != null) {
			rectObject.GetComponent<Bound> ().index = 6;
		}
	}
	/// <summary>
	/// A request made while a phase runs is dropped. An accepted one clears finish, so the next
	/// PlayUpdate slides currentIndex out. getInt must be a valid menuIndexList index.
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
