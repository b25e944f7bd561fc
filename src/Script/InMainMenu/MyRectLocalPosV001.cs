/*
 * Records this object's local position in Awake so it can be read later.
 */
using UnityEngine;

public class MyRectLocalPosV001 : MonoBehaviour {
	private Vector3 localPos;

	public Vector3 GetLocalPos{get {return localPos;}}

	void Awake()
	{
		localPos = transform.localPosition;
	}
}
