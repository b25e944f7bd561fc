/*
 * Holds book sprites indexed 0 HP, 1 attack, 2 defence, plus each stat's last bonus.
 */
using UnityEngine;

public class BookLiberyV001 : MonoBehaviour {
	public Sprite[] bookImage;
	
	[HideInInspector]
	public int plusDumStatusHp;
	[HideInInspector]
	public int plusDumStatusATK;
	[HideInInspector]
	public int plusDumStatusDEF;

}
