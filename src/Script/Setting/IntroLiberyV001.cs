/*
 * Sprite lists that IntroSettingV001 picks portraits from.
 */
using UnityEngine;

public class IntroLiberyV001 : MonoBehaviour {
	public Sprite[] allProfile;
	public Sprite[] allBossProfile;
}
