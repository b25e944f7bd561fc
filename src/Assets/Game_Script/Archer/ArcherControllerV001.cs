/*
 * Runs a touch-driven archer as an ArcherState machine. Update moves the body, builds charge,
 * tracks fingers, steers the on-screen joystick, fills the HP bar and advances cooldowns. The
 * ThisUpdate coroutine resumes once per frame after Update and handles ailments, death, game-state
 * changes, skill and item buttons, firing and tutorial rules. CheckTouch claims up to two finger
 * ids, and RotatePositionUpdate hands their previous and current screen positions to the two
 * DragRotateInputV001 inputs. FireController turns a drag on the first finger into a charged shot
 * or skill, while stats and cooldown counters live on the shared ArcherStatV001.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Stop is held while a Freeze ailment is active. Ready covers an aim drag in progress, and Attack
/// lasts a single coroutine pass before returning to Idle.
/// </summary>
public enum ArcherState {
    Idle,
    Move,
    Dodge,
    Attack,
    Death,
    Celebration,
    Ready,
    Stop
}

public class ArcherControllerV001 : MonoBehaviour {
    //ref
    public ArcherFollowCameraV001 archerFollowCamera;
    public DragRotateInputV001 dragRotateInput1;
    public DragRotateInputV001 dragRotateInput2;
    public DragRotateControllerV001 dragRotateController;
    public FindTargetV001 findTarget;
    public GameObject origin;
    public WeaponLiberyV001 weaponLibery;
    public ItemLiberyV001 itemLibery;
    public DrawAimV001 drawAim;
    public Camera uiCam;
    public GetTouchV001 startTouch;
    public GetTouchV001 touchZone;
    public GetTouchV001 dodge;
    public GetTouchV001 Skill0;
    public GetTouchV001 Skill1;
    public GetTouchV001 Skill2;
    public GetTouchV001 Skill3;
    public GetTouchV001 itemTouch;
    public Image hpBar;
    public Gradient gradientHP;
    public RectTransform selection;
    public List<StatusAlimentsData> listStatusAliment;
    //use
    const float statusDmgLongTime = 1.0f;
    bool drag;
    /// <summary>
    /// Charge grows by 3 per second while chargeNow holds, so it reaches this cap after half a
    /// second.
    /// </summary>
    const float chargeMax = 1.5f;
    /// <summary>
    /// This is the Touch.fingerId of the finger steering aim, or -1 when none is claimed.
    /// indexRotateTouch2 tracks a second finger the same way.
    /// </summary>
    int indexRotateTouch = -1;
    int indexRotateTouch2 = -1;
    /// <summary>
    /// Seconds with no aim drag before the follow camera is told to zoom out. The call then repeats
    /// every frame until a drag starts.
    /// </summary>
    public float zoomOutDelay = 1.5f;
    float offsetTimeLock = 0.38f;
    /// <summary>
    /// A frozen archer breaks free once more than this many new touches are counted, that is on the
    /// 13th.
    /// </summary>
    const int maxBreak = 12;
    Vector3 beginPosition2;
    Vector3 dragPosition2;
    Vector3 beginPosition;
    Vector3 dragPosition;
    /// <summary>
    /// The home spot is taken at Start. Idle eases back to it, shooting is allowed only within 0.4
    /// units of it, and dodgePosition is 3 units along +x from it.
    /// </summary>
    Vector3 idlePosition;
    Vector3 dodgePosition;
    ArcherState archerState;
    ArcherStatV001 archerStat;
    float maxHP;
    float charge;
    /// <summary>
    /// A value of -1 fires a normal arrow; 0 to 3 name the skill slot used on release.
    /// </summary>
    public int selectSkill;
    bool useItem;
    bool chargeNow;
    float touchOffset;
    /// <summary>
    /// Count of new touches while frozen. It is reset in Idle and by StatusAlimentsClean.
    /// </summary>
    int currentBreak;
    bool moveFinger;
    float zoomOutTimer;
    float offsetTimer;
    /// <summary>
    /// Copied from SystemStageV001.currentTutorial near the end of the tutorial block, so checks
    /// earlier in the same pass still see the previous pass's value.
    /// </summary>
    int currentTutorial;
    /// <summary>
    /// Keeps the tutorial HP halving to a single time.
    /// </summary>
    bool minusHP;
    Transform thisTransform;
    /// <summary>
    /// Set after every skill-button pass and cleared only when no skill button is touched. This
    /// means a held button toggles the selection once per press.
    /// </summary>
    bool touchOtherButton;
    public ArcherState GetArcherState {
        get { return archerState; }
    }

    protected Animator animator;
    protected ControlDamageV001 controlDamage;

	// Use this for initialization
	void Start () {
        archerState = ArcherState.Idle;
        archerStat = this.gameObject.GetComponent<ArcherStatV001>();
        animator = this.gameObject.GetComponent<Animator>();
        controlDamage = GameObject.FindGameObjectWithTag("Director").GetComponent<ControlDamageV001>();
        thisTransform = this.GetComponent<Transform>();
        idlePosition = transform.position;
        dodgePosition = transform.position + new Vector3(3, 0, 0);
        //hp
        maxHP = archerStat.HP;
        archerStat.maxHp = maxHP;

        // Counters start at 999, so a learned skill or the item is ready at once if its library
        // cooldown is below 999. CoolDownUpdate pins unlearned skills back to 0 on the first
        // frame.
        archerStat.cooldownSkill0 = 999;
        archerStat.cooldownSkill1 = 999;
        archerStat.cooldownSkill2 = 999;
        archerStat.cooldownSkill3 = 999;
        archerStat.cooldownItem = 999;
        // -1 means no skill is selected, so the marker is parked off-screen.
        selectSkill = -1;
        currentTutorial = -1;

        // Launches the per-frame logic loop by method name.
        StartCoroutine("ThisUpdate");
    }

    void Update() {
        //Archer
        if (archerState == ArcherState.Idle) {
            IdleStateUpdate();
        }
        else if (archerState == ArcherState.Dodge) {
            DodgeStateUpdate();
        }

        // Example: at 60 frames per second charge gains 0.05 per frame and hits chargeMax 1.5
        // after 30 frames. Any frame without chargeNow drops it straight back to 0.
        if (chargeNow) {
            charge += 3 * Time.deltaTime;
            if (charge >= chargeMax) {
                charge = chargeMax;
            }
        }
        else {
            charge = 0;
        }

        if (archerState == ArcherState.Stop) {
            StopStateUpdate();
        }

        // Finger ids are refreshed here before RotatePositionUpdate reads the positions for them.
        CheckTouch();
        //Controller
        RotatePositionUpdate();
        RotateController();
        findTarget.CalculatePointerToPlayerLook();

        HpUpdate();
        CoolDownUpdate();
    }

    IEnumerator ThisUpdate() {
        while (true) {
            StatusAlimentsUpdate();

            // Below 1 HP counts as dead: hp is zeroed and aim graphics are hidden. Later steps in
            // this same pass can still set archerState again.
            if(archerStat.hp < 1.0f) {
                archerState = ArcherState.Death;
                archerStat.hp = 0;
                CleanScreen();
            }

            SelectionUpdate();

            //state
            if (GamePlayDirectorV001.gameState == GameState.Move) {
                archerState = ArcherState.Move;
                CleanAll();
            }
            else if (archerState == ArcherState.Move) {
                archerState = ArcherState.Idle;
            }

            if (archerState == ArcherState.Attack) {
                AttackStateUpdate();
            }
            else if (archerState == ArcherState.Move) {
                MoveStateUpdate();
            }

            // Buttons work in Idle, Ready, Attack and Dodge. Firing also needs the archer out of
            // Dodge and within 0.4 units of idlePosition, so after a dodge it must drift home
            // before shooting.
            if (archerState == ArcherState.Idle || archerState == ArcherState.Ready || archerState == ArcherState.Attack || archerState == ArcherState.Dodge) {
                OtherController();
                if (archerState != ArcherState.Dodge && Vector3.Distance(transform.position, idlePosition) < 0.4f) {
                    FireController();
                }
            }

            // Victory is checked after the earlier state changes, so it overrides them in the same
            // pass.
            if (GamePlayDirectorV001.gameState == GameState.Victory) {
                archerState = ArcherState.Celebration;
                CleanScreen();
            }

            // Tutorial mode forces ATK and DEF to 500 on every pass and halves HP once at step 5.
            // Pressing dodge at step 4, or the item button at step 5, destroys all enemies.
            if (SystemStageV001.gameMode == GameMode.Tutorial) {
                if (currentTutorial == 5 && !minusHP) {
                    archerStat.HP = archerStat.HP / 2;
                    minusHP = true;
                }

                GetComponent<ArcherStatV001>().ATK = 500;
                GetComponent<ArcherStatV001>().DEF = 500;

                currentTutorial = SystemStageV001.currentTutorial;

                if (SystemStageV001.currentTutorial == 4) {
                    if (dodge.IsTouch) {
                        GameObject.FindGameObjectWithTag("Director").GetComponent<GamePlayDirectorV001>().DestroyAllEnemy();
                    }
                }
                else if (SystemStageV001.currentTutorial == 5) {
                    if (itemTouch.IsTouch) {
                        GameObject.FindGameObjectWithTag("Director").GetComponent<GamePlayDirectorV001>().DestroyAllEnemy();
                    }
                }
            }

            yield return null; 
        }
    }
    #region Archer
    void IdleStateUpdate() {
        // Each frame covers 4×deltaTime of the remaining gap, about 6.7% at 60 frames per second,
        // so the approach slows as it nears home.
        transform.position = Vector3.Lerp(transform.position, idlePosition, 4 * Time.deltaTime);
        currentBreak = 0;
       
        archerFollowCamera.SetDodgeIdle(false);
    }

    void ReadyStateUpdate() {

    }

    /// <summary>
    /// The shot was already fired in FireController, so Attack returns to Idle on the next pass.
    /// </summary>
    void AttackStateUpdate() {
        archerState = ArcherState.Idle;
    }

    void DodgeStateUpdate() {
        // Slides toward dodgePosition the same way Idle returns home. It also clears aim graphics
        // and any drag or charge every frame, so no shot can be held through a dodge.
        transform.position = Vector3.Lerp(transform.position, dodgePosition, 4 * Time.deltaTime);
        CleanScreen();
        CleanFire();

    }

    void MoveStateUpdate() {

    }

    void StopStateUpdate() {
        // While frozen, aim graphics stay hidden and new touches count toward breaking free.
        CleanScreen();
        StatusBreakController();
    }

    void StatusAlimentsUpdate() {

        // At zero HP every timer is pushed to 9999, past any shorter duration, so those Freeze and
        // Poison entries expire on this pass.
        if(archerStat.hp <= 0) {
            StatusAlimentsClean();
        }

        if (listStatusAliment.Count > 0) {

            // Each entry is copied into a local, updated and written back at the end of its
            // iteration; expired entries are removed instead.
            for (int i = 0; i < listStatusAliment.Count; i++) {
                StatusAlimentsData data = listStatusAliment[i];

                if (data.statusAliment == StatusAliments.Freeze) {
                    // Freeze reasserts Stop on every pass until its timer passes statusLongTime.
                    // It then restores Idle and destroys the freeze effect that ArcherViewV001
                    // keeps in slot 0.
                    archerState = ArcherState.Stop;
                    data.statusTimer += SystemSetingV001.clock;
                    if (data.statusTimer > data.statusLongTime) {
                        archerState = ArcherState.Idle;
                        data.statusAliment = StatusAliments.None;
                        listStatusAliment.RemoveAt(i);
                        Destroy(GetComponent<ArcherViewV001>().showArrayStatus[0]);


                        // Stepping i back after RemoveAt keeps the entry that slides into this
                        // index from being skipped.
                        i--;
                        continue;
                    }
                }
                else if (data.statusAliment == StatusAliments.Poison) {
                    // Poison only advances its timer; its effect uses slot 1.
                    data.statusTimer += SystemSetingV001.clock;
                    if (data.statusTimer > data.statusLongTime) {
                        data.statusAliment = StatusAliments.None;
                        listStatusAliment.RemoveAt(i);
                        Destroy(GetComponent<ArcherViewV001>().showArrayStatus[1]);
                        i--;
                        continue;
                    }
                }

                // Damage ticks while the entry is live and statusDmg is non-zero. Whenever
                // statusDmgTimer passes statusDmgLongTime, statusDmg goes to ControlDamageV001 and
                // the timer restarts at 0.
                if (data.statusAliment != StatusAliments.None && data.statusDmg != 0) {
                    data.statusDmgTimer += SystemSetingV001.clock;
                    if (data.statusDmgTimer > statusDmgLongTime) {
                        controlDamage.TakeStatusDamage(this.gameObject, data.statusDmg);
                        data.statusDmgTimer = 0;
                    }
                }
                listStatusAliment[i] = data;
            }
        }
    }

    /// <summary>
    /// Pushes every timer to 9999 so the entries expire on the next StatusAlimentsUpdate pass, and
    /// resets the break count. Entries are not removed here.
    /// </summary>
    void StatusAlimentsClean() {
        for (int i = 0; i < listStatusAliment.Count; i++) {
            StatusAlimentsData data = listStatusAliment[i];
            data.statusTimer = 9999;
            //stop
            data.statusDmgTimer = 9999;
            listStatusAliment[i] = data;
        }

        currentBreak = 0;
    }

    void SelectionUpdate() {
        if (selectSkill == -1) {
            // With no skill selected, the marker is moved far off-screen rather than hidden.
            selection.position = new Vector3(9999, 9999, 9999);
        }
        else if (selectSkill == 0) {
            selection.position = Skill0.GetComponent<RectTransform>().position;
        }
        else if (selectSkill == 1) {
            selection.position = Skill1.GetComponent<RectTransform>().position;
        }
        else if (selectSkill == 2) {
            selection.position = Skill2.GetComponent<RectTransform>().position;
        }
        else if (selectSkill == 3) {
            selection.position = Skill3.GetComponent<RectTransform>().position;
        }
    }
    #endregion

    #region Controller

    //get touch 
    void RotatePositionUpdate() {
        // Begin takes last frame's drag position before the fingers are read. Each input therefore
        // gets one frame of movement in screen pixels, not the total drag.
        beginPosition = dragPosition;
        beginPosition2 = dragPosition2;

        // A finger that is not found keeps its last position.
        foreach (Touch touch in Input.touches) {
            if (touch.fingerId == indexRotateTouch) {
                dragPosition = touch.position;
                Debug.Log("Touch1 : " + touch.position);
            }
            else if (touch.fingerId == indexRotateTouch2) {
                dragPosition2 = touch.position;
                Debug.Log("Touch2 : " + touch.position);
            }
        }

        dragRotateInput1.beginTouchPos = beginPosition;
        dragRotateInput1.dragTouchPos = dragPosition;
        dragRotateInput2.beginTouchPos = beginPosition2;
        dragRotateInput2.dragTouchPos = dragPosition2;
    }

    /// <summary>
    /// Without an aim drag, the camera zooms out after zoomOutDelay, positions reset every frame
    /// while no finger is claimed, and the joystick knob eases back to touchZone. During a drag the
    /// knob follows the first finger, mapped through uiCam with z flattened to 0.
    /// </summary>
    void RotateController() {
        if (!drag) {
            if (zoomOutTimer > zoomOutDelay) {
                archerFollowCamera.ZoomOut();
            }

            zoomOutTimer += Time.deltaTime;


            offsetTimer = 0;

            if (indexRotateTouch == -1 && indexRotateTouch2 == -1) {
                ResetPosition();
            }
            startTouch.transform.position = Vector3.Lerp(startTouch.transform.position, touchZone.transform.position, Time.deltaTime * 5);
            if (moveFinger) {
                moveFinger = false;
            }
        }
        else {
            zoomOutTimer = 0.0f;
            offsetTimer += Time.deltaTime;

            Vector3 dragWorldPosition = uiCam.ScreenToWorldPoint(dragPosition);
            startTouch.transform.position = Vector3.Lerp(startTouch.transform.position, new Vector3(dragWorldPosition.x, dragWorldPosition.y, 0),
            Time.deltaTime * 30);
        }
    }

    /// <summary>
    /// Clamps HP to the maxHP captured at Start and shows the ratio. For example, HP 30 of 120
    /// fills 0.25 of the bar and takes the gradient colour at 0.25.
    /// </summary>
    void HpUpdate() {
        if (GetComponent<ArcherStatV001>().HP > maxHP) {
            GetComponent<ArcherStatV001>().HP = maxHP;
        }

        float lastHP = GetComponent<ArcherStatV001>().HP / maxHP;
        hpBar.fillAmount = lastHP;
        hpBar.color = gradientHP.Evaluate(lastHP);
    }

    /// <summary>
    /// Cooldowns count up and are ready once they exceed the library value. A skill with level 0 is
    /// held at 0 instead.
    /// </summary>
    void CoolDownUpdate() {
        float deltaTime = Time.deltaTime;

        if (archerStat.skillLvId0 > 0) {
            archerStat.cooldownSkill0 += deltaTime;
        }
        else {
            archerStat.cooldownSkill0 = 0;
        }

        if (archerStat.skillLvId1 > 0) {
            archerStat.cooldownSkill1 += deltaTime;
        }
        else {
            archerStat.cooldownSkill1 = 0;
        }
        if (archerStat.skillLvId2 > 0) {
            archerStat.cooldownSkill2 += deltaTime;
        }
        else {
            archerStat.cooldownSkill2 = 0;
        }
        if (archerStat.skillLvId3 > 0) {
            archerStat.cooldownSkill3 += deltaTime;
        }
        else {
            archerStat.cooldownSkill3 = 0;
        }
        // The item cooldown and the attack delay always count up.
        archerStat.cooldownItem += deltaTime;
        archerStat.delayAttackTimer += deltaTime;
    }

    /// <summary>
    /// Every touch that begins this frame counts once. Past maxBreak the ailments are cleared, and
    /// the Freeze entry ends on the next pass.
    /// </summary>
    void StatusBreakController() {
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                currentBreak++;
                Debug.Log("Touch! : " + currentBreak);
            }

        }

        if (currentBreak > maxBreak) {
            StatusAlimentsClean();
        }
    }

    void OtherController() {
        // Holding dodge keeps Dodge, zooms out and flags the camera's dodge idle; releasing it
        // returns to Idle.
        if (dodge.IsTouch) {
            archerState = ArcherState.Dodge;
            archerFollowCamera.ZoomOut();
            archerFollowCamera.SetDodgeIdle(true);
            if (currentTutorial == 5) {
                GetComponent<ArcherStatV001>().ATK = 500;
            }
        }
        else if (!dodge.IsTouch && archerState == ArcherState.Dodge) {
            archerState = ArcherState.Idle;
        }

        // A ready skill button toggles its selection. Tapping 1 while 1 is selected clears it to
        // -1, and tapping another ready skill switches to that one. If several are touched, the
        // earliest branch wins.
        if (!touchOtherButton) {
            if (Skill0.IsTouch && archerStat.cooldownSkill0 > weaponLibery.GetCoolDownSkill(0)) {
                CleanScreen();
                if (selectSkill != 0) {
                    selectSkill = 0;
                }
                else {
                    selectSkill = -1;
                }

            }
            else if (Skill1.IsTouch && archerStat.cooldownSkill1 > weaponLibery.GetCoolDownSkill(1)) {
                CleanScreen();
                if (selectSkill != 1) {
                    selectSkill = 1;
                }
                else {
                    selectSkill = -1;
                }
            }
            else if (Skill2.IsTouch && archerStat.cooldownSkill2 > weaponLibery.GetCoolDownSkill(2)) {
                CleanScreen();
                if (selectSkill != 2) {
                    selectSkill = 2;
                }
                else {
                    selectSkill = -1;
                }
            }
            else if (Skill3.IsTouch && archerStat.cooldownSkill3 > weaponLibery.GetCoolDownSkill(3)) {
                CleanScreen();
                if (selectSkill != 3) {
                    selectSkill = 3;
                }
                else {
                    selectSkill = -1;
                }
            }

            touchOtherButton = true;
        }

        if (!Skill0.IsTouch && !Skill1.IsTouch && !Skill2.IsTouch && !Skill3.IsTouch) {
            touchOtherButton = false;
        }

        //item
        if (itemTouch.IsTouch && !useItem && archerStat.cooldownItem > itemLibery.GetCoolDownSkill(0) && archerStat.haveItemID[0] > 0) {
            itemLibery.PlayerUseItem(0, archerStat);
            useItem = true;
            archerStat.cooldownItem = 0;
            Debug.Log("UseItem");
        }
        else if (!itemTouch.IsTouch && useItem) {
            useItem = false;
        }

    }

    void FireController() {
        // A drag begins when startTouch is pressed, no drag is running, the attack delay has
        // passed and a first finger is claimed. Starting one sets Ready and zooms in.
        if (startTouch.IsTouch && !drag && archerStat.delayAttackTimer > archerStat.delayAttack && indexRotateTouch != -1) {
            archerState = ArcherState.Ready;
            archerFollowCamera.ZoomIn();
            drag = true;
        }
        else if (drag) {
            if (selectSkill == -1) {
                findTarget.CalculateLineBetweetPoint();
                drawAim.DrawAimOne(true, charge, chargeMax, findTarget.pointer);
                findTarget.SearchTarget(beginPosition, dragPosition);
            }
            else {
                weaponLibery.DrawLineAimSkill(drawAim, charge, chargeMax, beginPosition, dragPosition, selectSkill);
            }

            if (findTarget.target != null || selectSkill == 2 || selectSkill == 3) {
                chargeNow = true;
            }
            else {
                chargeNow = false;
            }
        }

        // Release happens when startTouch is no longer touched and the first finger is gone. It
        // cannot happen in the same call that starts the drag, since startTouch is still touched
        // then.
        if (!(startTouch.IsTouch) && indexRotateTouch == -1 && drag) {
            archerState = ArcherState.Attack;

            //ref
            drawAim.DrawLineBetweetPoint(false);
            drawAim.DrawOne(false);
            drawAim.DrawAll(false);

            drawAim.DrawAimOne(false, charge, chargeMax, findTarget.target);
            drawAim.DrawAimAll(false, charge, chargeMax, findTarget.InFrontTarget);

            // A normal shot uses ATK and swingDmg. A skill also takes a lane point and restarts
            // only its own cooldown.
            if (selectSkill == -1) {
                weaponLibery.Fire(origin, GetComponent<ArcherStatV001>().ATK, GetComponent<ArcherStatV001>().swingDmg, charge, chargeMax);
            }
            else {
                weaponLibery.UseSkill(origin, charge, chargeMax, selectSkill, findTarget.GetPointInLane, GetComponent<ArcherStatV001>().ATK, GetComponent<ArcherStatV001>().swingDmg);
                if (selectSkill == 0) {
                    archerStat.cooldownSkill0 = 0;
                }
                else if (selectSkill == 1) {
                    archerStat.cooldownSkill1 = 0;
                }
                else if (selectSkill == 2) {
                    archerStat.cooldownSkill2 = 0;
                }
                else if (selectSkill == 3) {
                    archerStat.cooldownSkill3 = 0;
                }
            }

            // Timers, charge, selection and drag all return to neutral after a release.
            archerStat.delayAttackTimer = 0;
            charge = 0;
            chargeNow = false;
            selectSkill = -1;
            ResetPosition();
            drag = false;
        }
    }

    void CheckTouch() {
        // The first finger is claimed only while startTouch is pressed. Among touches that began
        // this frame, other than the second finger, the one farthest from startTouch's position by
        // Vector3.Distance wins, and each new leader resets and restarts input 1. Once claimed, it
        // is kept while its id remains in Input.touches.
        if (Input.touchCount > 0) {
            startTouch.Check();

            bool check = false;
            if (startTouch.IsTouch && indexRotateTouch == -1) {
                float backDistance = 0.0f;

                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Began) {
                        if (touch.fingerId != indexRotateTouch2) {
                            if (backDistance == 0 || backDistance < Vector3.Distance(touch.position, startTouch.transform.position)) {
                                backDistance = Vector3.Distance(touch.position, startTouch.transform.position);
                                check = true;
                                indexRotateTouch = touch.fingerId;
                                beginPosition = touch.position;
                                dragPosition = beginPosition;
                                ResetPosition();
                                dragRotateInput1.CalculateOnStart();
                            }

                        }
                    }

                }
            }
            else {
                foreach (Touch touch in Input.touches) {
                    if (touch.fingerId == indexRotateTouch) {
                        check = true;
                    }
                }
            }

            // If no finger qualified, or the claimed finger is gone, its id is cleared and input 1
            // is ended.
            if (!check) {
                indexRotateTouch = -1;
                ResetPosition();
                dragRotateInput1.CalculateOnEnd();
            }

            //check2
            bool check2 = false;
            // The second finger is the first touch that began this frame other than the first
            // finger. It is kept only while Stationary or Moved, so unlike the first finger it is
            // released on the frame it ends.
            if (indexRotateTouch2 == -1) {
                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Began) {
                        if (touch.fingerId != indexRotateTouch) {
                            check2 = true;
                            indexRotateTouch2 = touch.fingerId;
                            beginPosition2 = touch.position;
                            dragPosition2 = beginPosition2;
                            ResetPosition();
                            dragRotateInput2.CalculateOnStart();
                            break;
                        }
                    }
                }
            }
            else {
                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                        if (touch.fingerId == indexRotateTouch2) {
                            check2 = true;
                        }
                    }
                }
            }

            if (!check2) {
                indexRotateTouch2 = -1;
                ResetPosition();
                dragRotateInput2.CalculateOnEnd();
                Debug.Log("DO");
            }
        }
        else {
            // With no touches, both fingers are released.
            indexRotateTouch = -1;
            indexRotateTouch2 = -1;
            dragRotateInput1.CalculateOnEnd();
            dragRotateInput2.CalculateOnEnd();
            ResetPosition();
        }
    }

    void ResetPosition() {
        // Collapsing begin onto drag gives zero offset before both inputs and the rotate
        // controller restart.
        beginPosition = dragPosition;
        beginPosition2 = dragPosition2;

        dragRotateInput1.Reset();
        dragRotateInput2.Reset();
        dragRotateController.ReStart();
    }

    void CleanController() {
        // Snaps the knob and every stored position to touchZone.
        startTouch.transform.position = touchZone.transform.position;
        beginPosition = touchZone.transform.position;
        dragPosition = touchZone.transform.position;
        beginPosition2 = touchZone.transform.position;
        dragPosition2 = touchZone.transform.position;
        dragRotateInput1.Reset();
        dragRotateInput2.Reset();
    }

    void CleanScreen() {
        //ref
        drawAim.DrawLineBetweetPoint(false);
        drawAim.DrawOne(false);
        drawAim.DrawAll(false);

        drawAim.DrawAimOne(false, charge, chargeMax, findTarget.target);
        drawAim.DrawAimAll(false, charge, chargeMax, findTarget.InFrontTarget);
    }

    void CleanFire() {
        drag = false;
        charge = 0;
    }

    void CleanAll() {
        // Called on every pass while the director is in its Move state.
        CleanScreen();
        CleanFire();
        CleanController();
        archerFollowCamera.ZoomOut();
        findTarget.CalculatePointerToPlayerLook();
    }
    #endregion
}
