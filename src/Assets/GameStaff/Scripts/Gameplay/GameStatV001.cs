/*
 * Unity component holding public gold, orb and experience counts plus collected card strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStatV001 : MonoBehaviour {

	public int obtainedGold;
	public int obtainedOrb;
	public int obtainedExp;
	
	public List<string> obtainedCard = new List<string>();
	
}
