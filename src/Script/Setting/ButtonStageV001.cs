/*
 * Swaps the sprite of the Image on the same GameObject to one of three sprites set in the
 * inspector.
 */
using UnityEngine;

public class ButtonStageV001 : MonoBehaviour {
	public Sprite activeSprite;
	public Sprite clearSprite;
	public Sprite lockSprite;

	public void Active()
	{
		GetComponent<UnityEngine.UI.Image> ().sprite = activeSprite;
	}
	public void Clear()
	{
		GetComponent<UnityEngine.UI.Image> ().sprite = clearSprite;
	}
	public void Lock()
	{
		GetComponent<UnityEngine.UI.Image> ().sprite = lockSprite;
	}
}
