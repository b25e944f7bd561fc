/*
 * Fades a set of sprite renderers in or out over two seconds, driven once per frame by Update.
 * SetFadeIn or SetFadeOut picks the direction and restarts the timer. The matching step then lerps
 * every renderer's color each frame and returns to Ready once rate reaches duration.
 * SetSpriteToColorIn and SetSpriteToColorOut set the colors at once. After MustDestroy, the object
 * destroys itself on the first frame it is in Ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimationV001 : MonoBehaviour
{
    public delegate void ActionCallback();
    public SpriteRenderer[] spriteRenderer;
    public enum AnimationState
    {
        Ready,
        FadeIn,
        FadeOut
    }
    AnimationState animationState;
    float duration;
    float rate;

    Color colorIn;
    Color colorOut;

    bool mustDestroy;

    void Start()
    {
        rate = 0.0f;
        duration = 2.0f;

        // Only alpha differs between the two colors, 1 for colorIn and 0 for colorOut, so the
        // fades change transparency alone.
        colorIn = new Color(255, 255, 255, 1);
        colorOut = new Color(255, 255, 255, 0);
    }

    void Update()
    {
        AnimationUpdate();
    }

    void AnimationUpdate()
    {
        switch (animationState)
        {
            case AnimationState.Ready:
                // Destruction waits until no fade is running, so calling MustDestroy during a fade
                // lets that fade finish first.
                if (mustDestroy)
                {
                    Destroy(this.gameObject);
                }
                break;
            case AnimationState.FadeIn:
                FadeIn();
                break;
            case AnimationState.FadeOut:
                FadeOut();
                break;
        }
    }


    void FadeIn()
    {
        Debug.Log("Working");
        // Example: at rate 0.5 with duration 2 the lerp factor is 0.25, giving alpha 0.25. The
        // loop never assigns factor 1 itself, because it stops once rate is no longer below
        // duration.
        if (rate < duration)
        {
            for (int a = 0; a < spriteRenderer.Length; a++)
            {
                spriteRenderer[a].color = Color.Lerp(colorOut, colorIn, rate / duration);
            }
            rate += Time.deltaTime;
        }
        else
        {
            animationState = AnimationState.Ready;
            rate = 0.0f;
            Debug.Log(animationState);
        }
    }

    void FadeOut()
    {
        if (rate < duration)
        {
            for (int a = 0; a < spriteRenderer.Length; a++)
            {
                spriteRenderer[a].color = Color.Lerp(colorIn, colorOut, rate / duration);
            }
            rate += Time.deltaTime;
        }
        else
        {
            animationState = AnimationState.Ready;
            rate = 0.0f;
            Debug.Log(animationState);
        }
    }

    public void SetSpriteToColorIn()
    {
        for (int a = 0; a < spriteRenderer.Length; a++)
        {
            spriteRenderer[a].color = colorIn;
        }
    }

    public void SetSpriteToColorOut()
    {
        for (int a = 0; a < spriteRenderer.Length; a++)
        {
            spriteRenderer[a].color = colorOut;
        }
    }

    public void SetFadeIn()
    {
        animationState = AnimationState.FadeIn;
        Debug.Log("SetFadeIn" + animationState);
        // Resetting rate restarts the fade from its beginning, even if a fade was already in
        // progress.
        rate = 0.0f;
    }

    public void SetFadeOut()
    {
        animationState = AnimationState.FadeOut;
        Debug.Log("SetFadeOut" + animationState);
        rate = 0.0f;
    }

    public void MustDestroy()
    {
        mustDestroy = true;
    }



}
