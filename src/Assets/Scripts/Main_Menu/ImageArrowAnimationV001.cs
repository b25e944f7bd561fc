/*
 * Moves this object back and forth along local x or y around the point where TriggerHorizontal
 * last ran.
 */
using UnityEngine;

public class ImageArrowAnimationV001 : MonoBehaviour {
	public float distance;
	public float speed;

	private Vector3 center;
	private Vector3 direction;
	private float offset;
	private float turn = 1;

	void Awake()
	{
		TriggerHorizontal(true);
	}

	void Update()
	{
		offset += turn * speed * Time.deltaTime;
		if (offset > distance || offset < -distance) {
			// An overshoot snaps to the edge it was heading for, then turns: 1.02 with distance 1
			// becomes 1.
			offset = turn * distance;
			turn = -turn;
		}
		transform.localPosition = center + direction * offset;
	}

	public void TriggerHorizontal(bool horizontal)
	{
		center = transform.localPosition;
		direction = horizontal ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0);
		offset = 0;
	}
}
