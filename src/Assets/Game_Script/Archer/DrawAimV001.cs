/*
 * Places aim markers on targets and scales them by charge: one marker on a single target, or one
 * marker per list entry up to the number of aimAll slots. It also toggles the line object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawAimV001 : MonoBehaviour {
	public GameObject line;
	public GameObject aimOne;
	public GameObject[] aimAll;
	public float aimSize;

	void SetAim (GameObject aim, float charge, float chargeMax, GameObject target) {
		// The marker shrinks as charge grows: aimSize 1 is 2 at no charge, 1.5 at 5 of 10, and 1
		// at full charge.
		float size = aimSize * (2 - charge / chargeMax);
		aim.transform.position = target.transform.position;
		aim.transform.localScale = new Vector3(size, size, size);
	}

	public void DrawAimOne (bool draw, float charge, float chargeMax, GameObject target) {
		DrawOne(draw);
		if (draw) {
			SetAim(aimOne, charge, chargeMax, target);
		}
	}

	public void DrawAimAll (bool draw, float charge, float chargeMax, List<GameObject> targets) {
		for (int i = 0; i < aimAll.Length; i++) {
			// Slots past the target count are hidden, and all slots are hidden when draw is false;
			// targets beyond aimAll.Length get no marker.
			aimAll[i].SetActive(draw && i < targets.Count);
			if (aimAll[i].activeSelf) {
				SetAim(aimAll[i], charge, chargeMax, targets[i]);
			}
		}
	}

	public void DrawLineBetweetPoint (bool draw) {
		line.SetActive(draw);
	}

	public void DrawOne (bool draw) {
		aimOne.SetActive(draw);
	}

	public void DrawAll (bool draw) {
		foreach (GameObject aim in aimAll) {
			aim.SetActive(draw);
		}
	}
}
