/*
 * Runs a six-step main-menu tutorial (states 0 to 5) by moving and refilling one shared overlay: a
 * background, a description box, an icon with a caption, an arrow and tap-to-continue text. Start
 * caches TutorialLiberyV001 from the same GameObject, draws state 0, hides the background, and
 * then starts a coroutine. That coroutine checks state every SystemSetingV001.clock seconds and
 * redraws only when state has changed. NextState and PreviousState only change the integer, and
 * the coroutine applies the change on its next tick. Each state also switches the menu through
 * ToSubMenu or WantScreen, and stepping past state 5 hides the background, resets the menu
 * controller and goes back to state 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PlayerIOClient;

public class TutorialControllerV001 : MonoBehaviour
{
    public Image description_bg;
    public Text description_text;
    public Image icon;
    public Text icon_Text;
    public Image bg;
    public Image arrow;
    public GameObject nextButton;
    public GameObject backButton;
    public RectTransform tapcontinue_Text;
    public GameObject finishObject;
    public MainMenuControllerV001 mainMenuControl;
    public Mainmenu_Submenu mainmenu_Submenu;
    /// <summary>
    /// Supplies the bg and icon sprite arrays and the description strings, indexed by step; it must
    /// sit on the same GameObject because Start finds it with GetComponent.
    /// </summary>
    private TutorialLiberyV001 tutorialLibery;
    /// <summary>
    /// state is the requested step and oldState the step last drawn; both start at 0, so the
    /// coroutine never redraws state 0 on its own and Start must draw it directly.
    /// </summary>
    private int state;
    private int oldState;

    // Use this for initialization
    void Start()
    {
        tutorialLibery = this.gameObject.GetComponent<TutorialLiberyV001>();
        TutorialUpdate();
        // Hiding bg after the first draw means state 0 shows no background even though its sprite
        // and color were set; state 1 is the first to activate it.
        bg.gameObject.SetActive(false);
        // Stopping by name first keeps a single polling loop running under the name "ThisUpdate".
        StopCoroutine("ThisUpdate");
        StartCoroutine("ThisUpdate");
    }

    /// <summary>
    /// Because this polls rather than reacting to each call, two state changes within one clock
    /// interval draw only the final state; for example, 1 to 2 to 3 skips drawing 2.
    /// </summary>
    IEnumerator ThisUpdate()
    {
        while (true)
        {
            // If state returns to oldState before the next tick, for example 3 to 4 and back to 3,
            // nothing is redrawn.
            if (oldState != state)
            {
                TutorialUpdate();
                oldState = state;
            }
            yield return new WaitForSeconds(SystemSetingV001.clock);
        }
    }

    /// <summary>
    /// For states 0 to 4 the array index equals state, so description and icon need at least five
    /// entries; state 5 reuses icon[3] and takes bg[1], so bg needs two.
    /// </summary>
    void TutorialUpdate()
    {
        if (state == 0)
        {
            bg.sprite = tutorialLibery.bg[0];
            bg.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
            description_bg.transform.localPosition = new Vector3(305f, -229.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(442.6f, 73.1f);
            description_text.text = tutorialLibery.description[0];
            icon.sprite = tutorialLibery.icon[0];
            icon.rectTransform.localPosition = new Vector3(-518.0f, -226.0f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(208.8f, 223.2f);
            icon_Text.text = "PEI PEI";
            icon_Text.rectTransform.localPosition = new Vector3(0f, -89f, 0f);
            arrow.transform.localPosition = new Vector3(-315f, 301f, 0);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);
            finishObject.SetActive(false);
            tapcontinue_Text.localPosition = new Vector3(317.0f, -320, 0);
            // For states 0 to 3 the submenu index equals the state number.
            mainmenu_Submenu.ToSubMenu(0);
        }
        else if (state == 1)
        {
            // The background stays active from here until NextState finishes the tutorial.
            bg.gameObject.SetActive(true);

            bg.sprite = tutorialLibery.bg[0];
            bg.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
            //Setup
            description_bg.transform.localPosition = new Vector3(305f, -229.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(442.6f, 73.1f);
            description_text.text = tutorialLibery.description[1];
            icon.sprite = tutorialLibery.icon[1];
            icon.rectTransform.localPosition = new Vector3(-245.0f, -258.6f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(230.5f , 199.4f);
            icon_Text.text = "STATUS UPGRADE";
            icon_Text.rectTransform.localPosition = new Vector3(0.0f, -57.2f, 0f);
            arrow.transform.localPosition = new Vector3(-315f, 301f, 0);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);
            tapcontinue_Text.localPosition = new Vector3(317.0f, -320, 0);
            mainmenu_Submenu.ToSubMenu(1);
        }
        else if (state == 2)
        {
            bg.sprite = tutorialLibery.bg[0];
            bg.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
            //Setup
            description_bg.transform.localPosition = new Vector3(396.0f, -229.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(326.1f, 92.3f);
            description_text.text = tutorialLibery.description[2];
            icon.sprite = tutorialLibery.icon[2];
            icon.rectTransform.localPosition = new Vector3(53.0f, -258.6f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(230.5f, 199.4f);
            icon_Text.text = "SKILL UPGRADE";
            icon_Text.rectTransform.localPosition = new Vector3(-13.0f, -57.2f, 0f);
            arrow.transform.localPosition = new Vector3(-315f, 301f, 0);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);
            tapcontinue_Text.localPosition = new Vector3(393.0f, -324, 0);
            mainmenu_Submenu.ToSubMenu(2);
        }
        else if (state == 3)
        {
            bg.sprite = tutorialLibery.bg[0];
            bg.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
            //Setup
            description_bg.transform.localPosition = new Vector3(-191.0f, -229.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(442.6f, 73.1f);
            description_text.text = tutorialLibery.description[3];
            icon.sprite = tutorialLibery.icon[3];
            icon.rectTransform.localPosition = new Vector3(331.0f, -258.6f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(230.5f, 199.4f);
            icon_Text.text = "CARD GALLERY";
            icon_Text.rectTransform.localPosition = new Vector3(-3.0f, -57.2f, 0f);
            arrow.transform.localPosition = new Vector3(-315f, 301f, 0);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);
            tapcontinue_Text.localPosition = new Vector3(-183.0f, -314.0f, 0);
            mainmenu_Submenu.ToSubMenu(3);
        }
        else if (state == 4)
        {
            bg.sprite = tutorialLibery.bg[0];
            // An alpha of 0 keeps bg active but fully transparent, so the screen opened below
            // stays visible.
            bg.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            //Setup
            description_bg.transform.localPosition = new Vector3(445.0f, 243.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(254.6f, 95f);
            description_text.text = tutorialLibery.description[4];
            icon.sprite = tutorialLibery.icon[4];
            icon.rectTransform.localPosition = new Vector3(535.0f, -258.0f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(230.5f, 199.4f);
            icon_Text.text = string.Empty;
            icon_Text.rectTransform.localPosition = new Vector3(-3.0f, -89.0f, 0f);
            arrow.transform.localPosition = new Vector3(-342.0f , 247.0f, 0);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);
            // Unlike states 0 to 3, this step switches the whole menu screen instead of a submenu.
            mainMenuControl.WantScreen(3);
            tapcontinue_Text.localPosition = new Vector3(0, -315.0f, 0);
        }
        else if (state == 5)
        {
            bg.sprite = tutorialLibery.bg[1];
            // An opaque bg[1] covers the menu for the closing step.
            bg.color = new Color(1.0f, 1.0f, 1.0f, 1f);
            //Setup
            description_bg.transform.localPosition = new Vector3(-5910.0f, -5290.0f, 0f);
            description_bg.rectTransform.sizeDelta = new Vector2(442.6f, 73.1f);
            description_text.text = string.Empty;
            icon.sprite = tutorialLibery.icon[3];
            icon.rectTransform.localPosition = new Vector3(5310.0f, -5580.6f, 0f);
            icon.rectTransform.sizeDelta = new Vector2(230.5f, 199.4f);
            icon_Text.text = string.Empty;
            icon_Text.rectTransform.localPosition = new Vector3(-3.0f, -89.0f, 0f);
            arrow.transform.localPosition = new Vector3(-5150.0f, 5010.0f, 0f);
            arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            arrow.GetComponent<ImageArrowAnimationV001>().TriggerHorizontal(true);

            // Only the state 0 and state 5 branches touch finishObject.
            finishObject.SetActive(true);

            tapcontinue_Text.localPosition = new Vector3(0.0f, -280f, 0);

            mainmenu_Submenu.ToSubMenu(0);
        }
    }

    void ButtonUpdate()
    {
        if (state <= 0)
        {
            backButton.SetActive(false);
        }
        else
        {
            backButton.SetActive(true);
        }
    }

    /// <summary>
    /// At 5, a further call ends the tutorial; CleanState sets 0, and on the next tick the
    /// coroutine sees 0 differ from 5 and redraws state 0, calling ToSubMenu(0) after SetTo(0).
    /// </summary>
    public void NextState()
    {
        if (state < 5)
        {
            state += 1;
        }
        else
        {
            // Only the background is deactivated here; the other overlay elements are laid out
            // again by the state 0 redraw.
            bg.gameObject.SetActive(false);
            mainMenuControl.Reset();
            mainMenuControl.SetTo(0);
            CleanState();
        }
    }

    /// <summary>
    /// Floors at 0, so calls at the first step do nothing; from 3 it goes to 2 and the coroutine
    /// redraws step 2.
    /// </summary>
    public void PreviousState()
    {
        if (state > 0)
        {
            state -= 1;
        }
    }

    /// <summary>
    /// This resets only the number, and the display follows on the next poll; bg is not reactivated
    /// until state reaches 1.
    /// </summary>
    public void CleanState()
    {
        state = 0;
    }
}
