/*
 * Oscillates an object's local rotation between the Euler angles from and to over loopDuration
 * seconds. Without reverse it sweeps linearly from `from` to `to` and then restarts at `from`.
 * With reverse it eases in and out and ping-pongs, flipping onReverse at the end of each sweep.
 */
using UnityEngine;

public class EnviromentRotateV001 : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;

    public float loopDuration;
    public bool reverse;
    private Transform thisTransform;
    private Vector3 thisRot;
    private float rate;
    private bool onReverse;

    private void Start()
    {
        thisTransform = GetComponent<Transform>();
        thisRot = Vector3.zero;
    }

    private void Update()
    {
        RotateUpdate();
    }

    private void RotateUpdate()
    {
        CheckUpdate();
        thisTransform.localRotation = Quaternion.Euler(thisRot);
    }
    private void CheckUpdate()
    {
        if (!onReverse) //normal
        {
            rate += Time.deltaTime;

            // Example: loopDuration 2 and rate 0.5 give a linear fraction of 0.25, a quarter of
            // the way from `from` to `to`.
            if (rate < loopDuration)
            {
                float value;
                if (reverse) value = (float)Easing.QuadEaseInOut(rate, 0, 1, loopDuration);
                else value = (float)Easing.Linear(rate, 0, 1, loopDuration);

                thisRot = Vector3.Lerp(from, to, value);
            }
            else
            {
                // On the frame a sweep ends, the rotation holds its last value and the next sweep
                // starts from rate 0. If loopDuration is 0 or less, every frame lands here and the
                // rotation stays at Vector3.zero.
                rate = 0;
                if (reverse) CheckReverse();
            }
        }
        else//reverse
        {
            rate += Time.deltaTime;
            if (rate < loopDuration)
            {
                thisRot = Vector3.Lerp(to, from, (float)Easing.QuadEaseInOut(rate, 0, 1, loopDuration));
            }
            else
            {
                rate = 0;
                if (reverse) CheckReverse();
            }
        }       
    }

    private void CheckReverse()
    {
        if (onReverse) onReverse = false;
        else onReverse = true;
    }
}
