/*
 * Tracks whether a finger is over this UI element's on-screen rectangle and fades the element's
 * Image colour toward a highlight while it is held. Every Update calls Check. When no finger is
 * locked, Check scans all touches for one whose sizeCheck square overlaps the element's rectangle.
 * Once a finger is locked, Check follows that fingerId until the finger lifts. Element sizes are
 * scaled by Screen.width/1280 in both axes. Other scripts read the result through IsTouch,
 * IndexTouch, TouchPosition and CenterPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetTouchV001 : MonoBehaviour {

    /// <summary>
    /// Used both ways: WorldToScreenPoint places the element on screen, and ScreenToWorldPoint
    /// converts the touch back into world space.
    /// </summary>
    public Camera cam;
    /// <summary>
    /// Side length, in screen pixels, of the square centred on each touch that is tested against
    /// the element's rectangle.
    /// </summary>
    public float sizeCheck;
    /// <summary>
    /// Gates only FadeIn; Check always passes true to FadeOut, so the colour returns to beginColor
    /// even when this is false.
    /// </summary>
    public bool canFade;
    /// <summary>
    /// Change in rateColor per second; for example 2 takes a touch from beginColor to full
    /// isTouchColor in about half a second.
    /// </summary>
    public float fadeSpeed;
    public Color beginColor;
    public Color isTouchColor;

    /// <summary>
    /// Lerp factor between beginColor and isTouchColor; it can step slightly past 0 or 1, but
    /// Color.Lerp clamps it.
    /// </summary>
    private float rateColor;
    private bool isTouch;
    /// <summary>
    /// -1 means no finger is locked; otherwise it holds a Touch.fingerId, not an index into
    /// Input.touches.
    /// </summary>
    private int indexTouch = -1;
    private Vector3 touchPosition;
    /// <summary>
    /// Screen-space centre, with the screen y stored in the z component and y left at 0.
    /// </summary>
    private Vector3 centerPosition;

    public bool IsTouch
    {
        get
        {
            return isTouch;
        }
    }

    public int IndexTouch
    {
        get
        {
            return indexTouch;
        }
    }

    public Vector3 TouchPosition
    {
        get
        {
            return touchPosition;
        }
    }

    public Vector3 CenterPosition
    {
        get
        {
            return centerPosition;
        }
    }
    
    void Start()
    {
        //Position button & corner
        float width = gameObject.GetComponent<RectTransform>().rect.width * gameObject.GetComponent<RectTransform>().localScale.x * ((float)Screen.width / 1280.0f);
        // Height is also scaled by Screen.width, so a 100x50 rect at scale 1 on a 1920-wide screen
        // becomes 150x75 pixels.
        float height = gameObject.GetComponent<RectTransform>().rect.height * gameObject.GetComponent<RectTransform>().localScale.y * ((float)Screen.width / 1280.0f);
        // Distance from the pivot to the left and bottom edges; width 150 with pivot 0.5 gives 75.
        float posX = width * gameObject.GetComponent<RectTransform>().pivot.x;
        float posY = height * gameObject.GetComponent<RectTransform>().pivot.y;
        // Bottom-left corner equals the pivot's screen point minus the pivot offsets, so the rect
        // covers the element wherever its pivot is set.
        Rect meRect = new Rect(cam.WorldToScreenPoint(gameObject.GetComponent<RectTransform>().position).x - posX, cam.WorldToScreenPoint(gameObject.GetComponent<RectTransform>().position).y - posY, width, height);

        centerPosition = new Vector3(meRect.x + width * 0.5f, 0, meRect.y + height * 0.5f);
    }

	void Update () {
        Check();
    }

    //สำหรับ SnapRotate
    public float Width()
    {
        // Adds half the scaled width to the RectTransform's x position; position.x 640, width 100,
        // scale 1 and screen width 1280 give 690.
        return gameObject.GetComponent<RectTransform>().position.x + gameObject.GetComponent<RectTransform>().rect.width * gameObject.GetComponent<RectTransform>().localScale.x * ((float)Screen.width / 1280.0f) / 2.0f;
    }

    /// <summary>
    /// Same sum on the y axis; the size is again scaled by Screen.width rather than Screen.height.
    /// </summary>
    public float Height()
    {
        return gameObject.GetComponent<RectTransform>().position.y + gameObject.GetComponent<RectTransform>().rect.height * gameObject.GetComponent<RectTransform>().localScale.y * ((float)Screen.width / 1280.0f) / 2.0f;
    }

    public void Check()
    {
        if (Input.touchCount > 0)
        {
            // No finger is locked, so every current touch is a candidate.
            if(IndexTouch == -1)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // A touch at (500,300) with sizeCheck 40 gives a square spanning x 480..520
                    // and y 280..320.
                    Rect touchRect = new Rect(Input.GetTouch(i).position.x - sizeCheck * 0.5f, Input.GetTouch(i).position.y - sizeCheck * 0.5f, sizeCheck, sizeCheck);

                    //ขนาดปุ่ม
                    float width = gameObject.GetComponent<RectTransform>().rect.width * gameObject.GetComponent<RectTransform>().localScale.x * ((float)Screen.width / 1280.0f);
                    float height = gameObject.GetComponent<RectTransform>().rect.height * gameObject.GetComponent<RectTransform>().localScale.y * ((float)Screen.width / 1280.0f);

                    //จุด corner
                    float posX = width * gameObject.GetComponent<RectTransform>().pivot.x;
                    float posY = height * gameObject.GetComponent<RectTransform>().pivot.y;

                    //กำหนด หนั้า กะ จุด corner สำหรับเช็ค
                    Rect meRect = new Rect(cam.WorldToScreenPoint(gameObject.GetComponent<RectTransform>().position).x - posX, cam.WorldToScreenPoint(gameObject.GetComponent<RectTransform>().position).y - posY, width, height);
                    // The first overlapping touch wins and break ends the scan; misses reset the
                    // state, so after the loop the state is either that hit or no touch.
                    if (touchRect.Overlaps(meRect))
                    {
                        isTouch = true;
                        // Storing fingerId lets later frames follow the same finger even if its
                        // position in Input.touches changes.
                        indexTouch = Input.GetTouch(i).fingerId;
                        // The touch's Vector2 position is widened with z = 0 before conversion.
                        touchPosition = cam.ScreenToWorldPoint(Input.GetTouch(i).position);
                        break;
                    }
                    else
                    {
                        isTouch = false;
                        indexTouch = -1;
                    }
                }
            }
            else
            {
                // While locked, the finger counts as touching even after it slides off the
                // element. The lock is dropped only when that fingerId disappears, and the next
                // frame searches again.
                bool isCheck = false;
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == indexTouch)
                    {
                        isTouch = true;
                        touchPosition = cam.ScreenToWorldPoint(touch.position);
                        isCheck = true;
                    }
                }
                if(!isCheck)
                {
                    isTouch = false;
                    indexTouch = -1;
                }
            }
        }
        else
        {
            // With no touches at all, both the flag and the lock are cleared.
            isTouch = false;
            indexTouch = -1;
        }

        //FadeColor Select Item
        if(isTouch)
        {
            // Fades toward isTouchColor only when canFade is set; the else branch always fades
            // back.
            FadeIn(canFade);
        }
        else if(!isTouch)
        {
            FadeOut(true);
        }
    }

    void FadeIn(bool can)
    {
        if(can)
        {
            // The factor only grows while below 1, so holding the touch longer never pushes the
            // colour past isTouchColor.
            if(rateColor < 1.0f)
            {
                rateColor += fadeSpeed * Time.deltaTime;
            }
            GetComponent<Image>().color = Color.Lerp(beginColor, isTouchColor, rateColor);
        }
    }

    void FadeOut(bool can)
    {
        if(can)
        {
            // Decreases only while above 0, so the colour settles at beginColor.
            if(rateColor > 0.0f)
            {
                rateColor -= fadeSpeed * Time.deltaTime;
            }
            GetComponent<Image>().color = Color.Lerp(beginColor, isTouchColor, rateColor);
        }
    }
}
