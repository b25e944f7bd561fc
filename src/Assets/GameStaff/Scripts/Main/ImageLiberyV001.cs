using UnityEngine;

public class ImageLiberyV001 : MonoBehaviour {
	public Sprite[] sprite;
}
