/*
 * Plays a squash-and-stretch bounce on the UI Image's transform, driven by public fields set
 * elsewhere. Each frame Update runs Bounding. While index is above zero, Bounding trades scale
 * between x and y in turns; each turn ends when the growing axis passes offset, and it takes one
 * off index. At zero, both axes ease back toward 1 and snap to exactly 1 when close. A negative
 * index leaves the scale untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bound : MonoBehaviour {
    /// <summary>
    /// Number of stretch turns left; reaching zero starts the return to normal scale.
    /// </summary>
    public int index;
    public float offset, speed;
    /// <summary>
    /// Chooses which axis grows: true widens x, false heightens y; it starts false, so y grows
    /// first.
    /// </summary>
    bool trigger;
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        Bounding();
    }

    void Bounding() {

        if (index > 0) {

            // Both axes change by speed per second in opposite directions, e.g. speed 2 at 60 fps
            // moves each by about 0.033 per frame.
            if (trigger)
            {
                Vector3 Scale = GetComponent<Image>().transform.localScale;
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x += speed * Time.deltaTime,
                    Scale.y -= speed * Time.deltaTime,
                    Scale.z
                    );
                if (GetComponent<Image>().transform.localScale.x > offset)
                {
                    trigger = false;
                    index -= 1;
                }
            }
            else
            {
                Vector3 Scale = GetComponent<Image>().transform.localScale;
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x -= speed * Time.deltaTime,
                    Scale.y += speed * Time.deltaTime,
                    Scale.z
                    );
                if (GetComponent<Image>().transform.localScale.y > offset)
                {
                    trigger = true;
                    index -= 1;
                }
            }
        }
        else if(index == 0)
        {
            Vector3 Scale = GetComponent<Image>().transform.localScale;

            // Within 0.05 of 1 on both axes, snap exactly, so per-frame steps larger than the
            // remaining gap do not keep overshooting 1.
            if (GetComponent<Image>().transform.localScale.y < 1.05f &&
                GetComponent<Image>().transform.localScale.y > 0.95f &&
                GetComponent<Image>().transform.localScale.x < 1.05f &&
                GetComponent<Image>().transform.localScale.x > 0.95f )
            {

                GetComponent<Image>().transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                
            }else
            if (GetComponent<Image>().transform.localScale.y > 1)
            {
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x,
                    Scale.y -= speed * Time.deltaTime,
                    Scale.z
                    );               
            }
            else if (GetComponent<Image>().transform.localScale.y < 1)
            {
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x,
                    Scale.y += speed * Time.deltaTime,
                    Scale.z
                    );
            }

            // Scale.y was already changed in place by the -= or += above, so writing Scale here
            // keeps this frame's y step rather than undoing it.
            if(GetComponent<Image>().transform.localScale.x > 1)
            {
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x -= speed * Time.deltaTime,
                    Scale.y,
                    Scale.z
                    );
            }
            else if (GetComponent<Image>().transform.localScale.x < 1)
            {
                GetComponent<Image>().transform.localScale = new Vector3(
                    Scale.x += speed * Time.deltaTime,
                    Scale.y,
                    Scale.z
                    );
            }
        }
    }
}
