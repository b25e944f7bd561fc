/*
 * Grows an object from near-zero to its authored scale with a bounce ease once its world z drops
 * below 41, then disables itself so the growth runs once.
 */
using UnityEngine;

public class DoScaleBornV001 : MonoBehaviour
{
    private const float inRange = 41.0f;

    private Vector3 scaleTo;
    public float inTime;
    private float timer;

    private Vector3 startScale;
    private float rate;

    private Transform myTransform;
    private Transform target;

    private void Awake()
    {
        startScale = new Vector3(0.01f, 0.01f, 0.01f);
        rate = 0.0f;

        myTransform = transform;
        target = Camera.main.transform;
        scaleTo = myTransform.localScale;
        myTransform.localScale = startScale;
    }

    private void Update()
    {
        if (myTransform.position.z < inRange)
        {
            ScaleUpdate();
        }
        else
        {
            // Leaving the range resets progress but not scale, so re-entering replays the bounce
            // from startScale.
            rate = 0f;
        }
    }

    private void ScaleUpdate()
    {
        if (rate < inTime)
        {
            myTransform.localScale = Vector3.Lerp(startScale, scaleTo, (float)Easing.BounceEaseOut(rate, 0, 1, inTime));
            rate += Time.deltaTime;
        }
        // Snaps to the exact authored scale because the last eased step can stop short, e.g.
        // inTime 0.5 with rate jumping from 0.49 to 0.51.
        if (rate >= inTime)
        {
            myTransform.localScale = scaleTo;
            GetComponent<DoScaleBornV001>().enabled = false;
        }
    }
}
