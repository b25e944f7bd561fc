/*
 * Runs the same slide-out and slide-in menu sequence as the main menu controller, but with a
 * different exit and a background dimmer. Items still enter one after another per side. Leaving
 * first waits beforeSetLongTime (0.5 s) and then moves every item of a side together. Every frame,
 * PlayUpdate also fades MainMenuLiberyV001.fadeBG: it clears while menu 0 is current and dims
 * toward 0.8 alpha for any other menu. GetFinish exposes when a phase has completed, which is when
 * SetTo accepts a request.
 */
using UnityEngine;

public class IntroControllerV001 : MonoBehaviour {
	public float speedSet;
	public float speedFade;
	public float limitScreen;
	private MainMenuState mainmenuState;
	private MainMenuLiberyV001 mainmenuLibery;

	int index;
	int currentIndex;
	bool setTo;
	bool finish;
	int currentLeft;
	int currentRight;
	float rateLeft;
	float rateRight;
	int load;
	float beforeSetTimer;
	const float beforeSetLongTime = 0.5f;

	public bool GetFinish{get {return finish;}}

	void Start()
	{
		// All slide and fade steps use the scaled Time.deltaTime, so they only advance while
		// timeScale is non-zero.
		Time.timeScale = 1;
		mainmenuState = MainMenuState.Play;
		mainmenuLibery=gameObject.GetComponent<MainMenuLiberyV001>();
		currentLeft = 0;
		currentRight = 0;
		finish = false;
		setTo = false;
		currentIndex = 0;
		index = 0;
		ResetScreen ();
		SetTo (index);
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
		// currentIndex changes only when a slide-out completes, so the dimming follows the menu on
		// screen rather than the one just requested.
		FadeBG (currentIndex);
	}
	void FadeOutUpdate()
	{
		
	}
	void SetScreen(bool turn,int index)
	{
		if (turn == true) {
			// Each flag starts true for an empty side, so that side never holds up completion.
			// Otherwise it turns true only in a frame where some item of that side is already at
			// the edge.
			bool left=mainmenuLibery.menuIndexList [currentIndex].leftSide.Length == 0;
			bool right=mainmenuLibery.menuIndexList [currentIndex].rightSide.Length == 0;
			// While the timer is under 0.5 s, only the first right item moves, easing toward 200
			// units left of its rest position.
			beforeSetTimer += Time.deltaTime;
			if (beforeSetTimer > beforeSetLongTime) {
				for (int i = 0; i < mainmenuLibery.menuIndexList [currentIndex].leftSide.Length; i++) {
					// The shared fraction is raised once per item per frame, so a side with more
					// items leaves faster. With speedSet 2 and 3 items it gains 3 × deltaTime per
					// frame and reaches 1 in about 0.33 s.
					rateLeft += speedSet * 0.5f * Time.deltaTime;
					if (mainmenuLibery.menuIndexList [currentIndex].leftSide [i].localPosition.x > 0 - limitScreen) {
						mainmenuLibery.menuIndexList [currentIndex].leftSide [i].localPosition = Vector3.Lerp (mainmenuLibery.menuIndexList [currentIndex].leftSide [i].GetComponent<MyRectLocalPosV001> ().GetLocalPos, new Vector3 (0 - limitScreen, mainmenuLibery.menuIndexList [currentIndex].leftSide [i].localPosition.y, 0), rateLeft);
					} else {
						left = true;
					}
				}
				for (int i = 0; i < mainmenuLibery.menuIndexList [currentIndex].rightSide.Length; i++) {
					rateRight += speedSet * 0.5f * Time.deltaTime;
					if (mainmenuLibery.menuIndexList [currentIndex].rightSide [i].localPosition.x < 0 + limitScreen) {
						mainmenuLibery.menuIndexList [currentIndex].rightSide [i].localPosition = Vector3.Lerp (mainmenuLibery.menuIndexList [currentIndex].rightSide [i].GetComponent<MyRectLocalPosV001> ().GetLocalPos, new Vector3 (0 + limitScreen, mainmenuLibery.menuIndexList [currentIndex].rightSide [i].localPosition.y, 0), rateRight);
					} else {
						right = true;
					}
				}
			} else {
				if (mainmenuLibery.menuIndexList [currentIndex].rightSide.Length > 0) {
					mainmenuLibery.menuIndexList [currentIndex].rightSide [0].localPosition = Vector3.Lerp (mainmenuLibery.menuIndexList [currentIndex].rightSide [0].localPosition, mainmenuLibery.menuIndexList [currentIndex].rightSide [0].GetComponent<MyRectLocalPosV001> ().GetLocalPos - new Vector3 (200, 0, 0), speedSet * Time.deltaTime);
				}
			}
			// Both flags must be true in the same frame. Completion resets the delay timer and
			// switches currentIndex to the requested menu.
			if ((left == true && right == true) || 
				(mainmenuLibery.menuIndexList [currentIndex].leftSide.Length == 0 && mainmenuLibery.menuIndexList [currentIndex].rightSide.Length == 0)) {
				beforeSetTimer = 0;
				rateLeft = 0;
				rateRight = 0;
				currentIndex = index;
				currentLeft=0;
				currentRight=0;
				finish = true;
			}
		} else {
			// Entry works item by item exactly as in the main menu controller, and each arriving
			// item's Bound, if present, gets index 6.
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
	void ResetScreen()
	{
		for (int indexList = 0; indexList < mainmenuLibery.menuIndexList.Length;indexList++) {
			for (int i = 0; i < mainmenuLibery.menuIndexList [indexList].leftSide.Length; i++) {
				mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition = new Vector3 (0 - limitScreen, mainmenuLibery.menuIndexList [indexList].leftSide [i].localPosition.y, 0);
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
	/// The color is rebuilt as black each frame, so only alpha carries over. For menu 0, alpha
	/// drops by speedFade per second while it is still at least 0, and the image is disabled once
	/// alpha goes below 0. For other menus it rises while below 0.8. Steps are not clamped: with
	/// speedFade 2 at 60 fps, alpha moves about 0.033 per frame and goes from 0 to 0.8 in roughly
	/// 0.4 s, possibly ending slightly over.
	/// </summary>
	void FadeBG(int indexIn)
	{
		if (mainmenuLibery.fadeBG != null) {
			if (indexIn == 0) {
				if (mainmenuLibery.fadeBG.color.a >= 0) {
					mainmenuLibery.fadeBG.enabled = true;
					mainmenuLibery.fadeBG.color = new Color (0, 0, 0, mainmenuLibery.fadeBG.color.a - (Time.deltaTime*speedFade));
				}else
					mainmenuLibery.fadeBG.enabled = false;
			}else if (mainmenuLibery.fadeBG.color.a < 0.8f){
				mainmenuLibery.fadeBG.enabled = true;
				mainmenuLibery.fadeBG.color = new Color (0, 0, 0, mainmenuLibery.fadeBG.color.a + (Time.deltaTime*speedFade));
			}
		}
	}
	/// <summary>
	/// Accepted only between phases, as in the main menu controller.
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
