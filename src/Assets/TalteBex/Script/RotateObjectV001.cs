/*
 * Spins the object every frame at speed degrees per second about each enabled local axis, with
 * invert reversing the direction.
 */
using UnityEngine;

public class RotateObjectV001 : MonoBehaviour
{
    public bool x;
    public bool y;
    public bool z;
    public bool invert;
    public float speed;
    private float[] setSpeed;
    private Transform myTransfrom;

    private void Start()
    {
        myTransfrom = transform;
        setSpeed = new float[3];
    }

    private void Update()
    {
        // The axis flags are read every frame, so toggling them or invert at runtime takes effect
        // on the next frame.
        if (x)
        {
            if (!invert)
                setSpeed[0] = 1;
            else
                setSpeed[0] = -1;
        }
        else
        {
            setSpeed[0] = 0;
        }
        if (y)
        {
            if (!invert)
                setSpeed[1] = 1;
            else
                setSpeed[1] = -1;
        }
        else
        {
            setSpeed[1] = 0;
        }
        if (z)
        {
            if (!invert)
                setSpeed[2] = 1;
            else
                setSpeed[2] = -1;
        }
        else
        {
            setSpeed[2] = 0;
        }

        float fspeed = speed * Time.deltaTime;
        // Example: speed 90 with only y set gives (0, 90·dt, 0), about 1.5 degrees per frame at 60
        // fps, or 90 degrees each second.
        Vector3 vspeed = new Vector3(fspeed * setSpeed[0], fspeed * setSpeed[1], fspeed * setSpeed[2]);
        myTransfrom.Rotate(vspeed);
    }
}
