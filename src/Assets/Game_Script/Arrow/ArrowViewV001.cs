/*
 * Moves the arrow through path at speed × speedScale units per second and destroys it once it
 * passes the last point.
 */
using UnityEngine;

public class ArrowViewV001 : MonoBehaviour {
	public Vector3[] path;
	public float speedScale = 1f;

	ArrowStatV001 arrowStat;
	int point;
	bool finish;

	public bool GetFinish {
		get { return finish; }
	}

	void Start () {
		arrowStat = GetComponent<ArrowStatV001>();
	}

	void Update () {
		float step = arrowStat.speed * speedScale * Time.deltaTime;
		while (point < path.Length && step > 0) {
			float distance = Vector3.Distance(transform.position, path[point]);
			transform.position = Vector3.MoveTowards(transform.position, path[point], step);
			// Distance left over carries to the next point in the same frame: a step of 3 with 1
			// to go moves on with 2.
			step -= distance;
			if (step >= 0) {
				point++;
			}
		}

		finish = point >= path.Length;
		if (finish) {
			DestroyThis();
		}
	}

	public void DestroyThis () {
		Destroy(gameObject);
	}
}
