/*
 * Moves each cloud along local x at speed and wraps it back by 2×limit once it passes limit, so it
 * loops between −limit and limit.
 */
using UnityEngine;

public class CloudAnimationV001 : MonoBehaviour {

	public Transform[] cloudObject;
	public float speed;
	public float limit;

	void Update ()
	{
		for(int i = 0; i < cloudObject.Length; i++)
		{
			Vector3 pos = cloudObject[i].localPosition;
			pos.x += speed * Time.deltaTime;
			if(pos.x > limit)
			{
				pos.x -= limit * 2;
			}
			cloudObject[i].localPosition = pos;
		}
	}
}
