/*
 * Smoothly moves and turns a camera from the pose recorded in Start toward a point 15 units in
 * front of it, looking at the first object tagged "Enemy" and raised 1 unit. ZoomToTarget computes
 * the target pose by briefly pointing the camera, snaps it back to the original pose and arms the
 * animation. Update then steps it each frame. Pressing D starts a 3-second zoom.
 */
using UnityEngine;

public class ZoomToV001 : MonoBehaviour {

    public Camera thisCam;
    private Vector3 originalPos;
    private Quaternion OriginalRot;
    private Vector3 targetPos;
    private Quaternion targetRot;

    private float duration;
    private float rate;

    /// <summary>
    /// True means idle; Reset clears it and ZoomUpdate sets it once the elapsed time reaches
    /// duration.
    /// </summary>
    private bool finish = true;


    void Start()
    {
        originalPos = thisCam.transform.position;
        OriginalRot = thisCam.transform.rotation;
    }

    void Update()
    {
        if(!finish)
        {
            ZoomUpdate();
        }

        if(Input.GetKeyDown(KeyCode.D))
        {
            ZoomToTarget(null, 3.0f);
        }
    }

    void ZoomUpdate()
    {
        // r = elapsed / duration; with duration 3 and 1.5 s elapsed the camera is halfway.
        if(rate < duration)
        {
            float r = rate / duration;
            thisCam.transform.position = Vector3.Lerp(originalPos, targetPos, r);
            thisCam.transform.rotation = Quaternion.Lerp(OriginalRot, targetRot, r);
            rate += Time.deltaTime;
        }
        else
        {
            finish = true;
        }
    }

    void Reset()
    {
        finish = false;
        rate = 0.0f;
    }

    public void ZoomToTarget(GameObject _target, float _duration)
    {
        // The argument is replaced by a tag lookup, so the caller's target is ignored; with no
        // tagged object nothing changes.
        _target = GameObject.FindGameObjectWithTag("Enemy");
        if(_target != null)
        {
            thisCam.transform.LookAt(_target.transform);

            // Computed after LookAt, so forward points at the enemy; the target rotation is that
            // look rotation.
            targetPos = thisCam.transform.position + thisCam.transform.rotation * Vector3.forward * 15.0f;
            targetPos += new Vector3(0.0f, 1.0f, 0.0f);
            targetRot = thisCam.transform.rotation;
            duration = _duration;

            //Return to start
            thisCam.transform.position = originalPos;
            // Every zoom starts from the Start pose, not from wherever the camera currently is.
            thisCam.transform.rotation = OriginalRot;

            Reset();
        }
    }
}
