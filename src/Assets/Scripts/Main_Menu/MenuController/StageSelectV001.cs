/*
 * Drives a paged stage-selection menu. The current page index picks a background sprite and labels
 * a row of stage buttons. Each button is drawn as cleared, playable or locked by comparing its
 * stage number with SystemSetingV001.clearStage and playerInfo.unlockStage. UI callbacks change
 * the page, or pick a game mode, write SystemStageV001.subState, switch mainMenuController to
 * state 3 and set go. Once go is set and the controller reports GetFinish, Update shows the load
 * screen and loads scene 2 asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;


public class StageSelectV001 : MonoBehaviour
{
    public PlayerInfoV001 playerInfo;
    public Image bg;
    public Text banner;
    public MainMenuControllerV001 mainMenuController;
    public ArcherParseHTTPRequest archerParseHTTPRequest;
    public GameObject loadScreen;

    /// <summary>
    /// Sibling component holding the sprites, buttons, lines and colours this menu writes to; it is
    /// null until Start fetches it.
    /// </summary>
    private StageSelectLiberyV001 stageSelectLibery;
    /// <summary>
    /// Current page; PlusSelect and MinusSelect can push it out of range until SelectCheck wraps it
    /// on the next Update.
    /// </summary>
    private int select;
    private int oldSelect;
    /// <summary>
    /// Set by the To... methods and consumed once the menu controller reports its transition
    /// finished.
    /// </summary>
    private bool go;
    /// <summary>
    /// Arms the one-time refresh in Update that runs once playerInfo.unlockStage is above -1;
    /// NewCheck(false) re-arms it.
    /// </summary>
    private bool newCheck;
    // Use this for initialization
    void Start()
    {
        stageSelectLibery = this.gameObject.GetComponent<StageSelectLiberyV001>();
        // Classic is set first so LockUpdate draws the stage buttons rather than the ENDLESS
        // banner.
        SystemStageV001.gameMode = GameMode.Classic;
        LockUpdate();
        newCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Wrapping has to come before BGUpdate, which indexes image with select.
        SelectCheck();
        BGUpdate();
        // Compared with the previous frame's value so button states are rebuilt only on a page
        // change.
        if (oldSelect != select)
        {
            LockUpdate();
        }
        oldSelect = select;

        if (go == true && mainMenuController.GetFinish == true)
        {
            loadScreen.SetActive(true);
            if (loadScreen.activeSelf == true)
            {
                Time.timeScale = 1;
                SystemStageV001.nextscene = 1;
                Application.LoadLevelAsync(2);
                // Cleared so the scene load is started only once.
                go = false;
            }
        }

        // unlockStage may still be -1 when Start runs, so the buttons are redrawn once it holds a
        // real value.
        if (newCheck == false && playerInfo.unlockStage > -1)
        {
            LockUpdate();
            newCheck = true;
        }
    }

    private void SelectCheck()
    {
        // Wraps both ways: with 3 images, 3 becomes 0 and -1 becomes 2.
        if (select >= stageSelectLibery.image.Length)
        {
            select = 0;
        }
        else if (select < 0)
        {
            select = stageSelectLibery.image.Length - 1;
        }
    }

    private void BGUpdate()
    {
        bg.sprite = stageSelectLibery.image[select];
    }

    private void TextButtonUpdate()
    {
        // Labels are 1-based: page select 1, button index 2 shows "2-3".
        banner.text = "STAGE " + (select + 1);
        for (int i = 0; i < stageSelectLibery.textButton.Length; i++)
        {
            stageSelectLibery.textButton[i].text = (select + 1) + "-" + (i + 1);
        }
    }

    public void LockUpdate()
    {
        if (SystemStageV001.gameMode != GameMode.Endless)
        {
            for (int i = 0; i < stageSelectLibery.textButton.Length; i++)
            {
                // Each page covers ten stage numbers, so page 2, button 3 is stage 23. It is drawn
                // cleared if it is at or below clearStage, playable if it is at or below
                // unlockStage, and locked otherwise.
                int stage = i + (select * 10);
                if (stage <= SystemSetingV001.clearStage)
                {
                    stageSelectLibery.button[i].GetComponent<ButtonStageV001>().Clear();
                    stageSelectLibery.button[i].GetComponent<Image>().color = stageSelectLibery.colorActive[0];
                    stageSelectLibery.imageButton[i].GetComponentInChildren<Image>().enabled = false;
                    // line can have fewer entries than there are buttons, so buttons past its end
                    // get no line colour.
                    if (i < stageSelectLibery.line.Length)
                    {
                        stageSelectLibery.line[i].color = stageSelectLibery.lineColor[1];
                    }
                }
                else if (stage <= playerInfo.unlockStage)
                {
                    stageSelectLibery.button[i].GetComponent<ButtonStageV001>().Active();
                    stageSelectLibery.button[i].GetComponent<Image>().color = stageSelectLibery.colorActive[0];
                    stageSelectLibery.imageButton[i].GetComponentInChildren<Image>().enabled = false;
                    if (i < stageSelectLibery.line.Length)
                    {
                        stageSelectLibery.line[i].color = stageSelectLibery.lineColor[0];
                    }
                }
                else
                {
                    stageSelectLibery.button[i].GetComponent<ButtonStageV001>().Lock();
                    stageSelectLibery.button[i].GetComponent<Image>().color = stageSelectLibery.colorActive[1];
                    stageSelectLibery.imageButton[i].enabled = false;
                    if (i < stageSelectLibery.line.Length)
                    {
                        stageSelectLibery.line[i].color = stageSelectLibery.lineColor[0];
                    }
                }
            }

            // The tutorial button and its line show only on the first page; the line takes the
            // cleared colour once clearStage is 0 or more.
            if (select != 0)
            {
                stageSelectLibery.lineTutorial.enabled = false;
                stageSelectLibery.buttonTutorial.gameObject.SetActive(false);
            }
            else
            {
                stageSelectLibery.lineTutorial.enabled = true;
                stageSelectLibery.buttonTutorial.gameObject.SetActive(true);
                if (SystemSetingV001.clearStage >= 0)
                {
                    stageSelectLibery.lineTutorial.color = stageSelectLibery.lineColor[1];
                }
                else
                {
                    stageSelectLibery.lineTutorial.color = stageSelectLibery.lineColor[0];
                }
            }
            TextButtonUpdate();
        }
        else
        {
            // In Endless mode only the banner changes; the button states are left as they were.
            banner.text = "ENDLESS";
        }
    }

    public void ToStage(int index)
    {
        // Uses the same stage number as LockUpdate; stages above playerInfo.unlockStage are
        // ignored.
        if (index + (select * 10) <= playerInfo.unlockStage)
        {
            SystemStageV001.gameMode = GameMode.Classic;
            int stage = index + (select * 10);
            mainMenuController.SetTo(3);
            SystemStageV001.subState = stage;
            mainMenuController.SetTo(3);
            go = true;
        }
    }
    public void ToTutorialStage()
    {
        SystemStageV001.gameMode = GameMode.Tutorial;
        mainMenuController.SetTo(3);
        SystemStageV001.subState = 0;
        mainMenuController.SetTo(3);
        go = true;
    }

    public void ToEndlessStage()
    {
        SystemStageV001.gameMode = GameMode.Endless;
        mainMenuController.SetTo(3);
        SystemStageV001.subState = 0;
        mainMenuController.SetTo(3);
        go = true;
    }
    public void ToBattle()
    {
        Debug.Log("ToBattle");
        // Non-Endless modes go to controller state 2, Endless goes to state 4.
        if (SystemStageV001.gameMode != GameMode.Endless)
        {
            mainMenuController.SetTo(2);
        }
        else
        {
            mainMenuController.SetTo(4);
        }
    }

    public void PlusSelect()
    {
        select++;
    }

    public void MinusSelect()
    {
        select--;
    }

    public void NewCheck(bool check)
    {
        newCheck = check;
    }

    public void ClassicMode()
    {
        SystemStageV001.gameMode = GameMode.Classic;
    }

    public void EndlessMode()
    {
        SystemStageV001.gameMode = GameMode.Endless;
    }
}
