/*
 * Turns controller state into visuals each frame. It plays Animator states by name from
 * GetArcherState and spawns the freeze effect from listStatusAliment. During Stop it also shows
 * the status break UI and a marker for each new tap.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ArcherControllerV001))]
public class ArcherViewV001 : MonoBehaviour {
    public Camera cam;
    public GameObject pointer;
    public GameObject tapObject;
    public GameObject mainUI;
    public GameObject[] showArrayStatus;
    public StatusBreakControllerV001 statusBreakController;

    /// <summary>
    /// Set on entering Dodge so its clip starts once. On the return to Idle, Dodge plays again and
    /// the flag clears.
    /// </summary>
    bool dodge;

    protected ArcherControllerV001 archerControl;
    protected Animator animator;

	// Use this for initialization
	void Start () {
        archerControl = this.gameObject.GetComponent<ArcherControllerV001>();
        // Replaces the inspector array with two empty slots: 0 for freeze and 1 for poison.
        showArrayStatus = new GameObject[2];
        animator = this.gameObject.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        ShowListStatusToGame(archerControl.listStatusAliment);
        PlayAnimation(archerControl.GetArcherState);
    }

    void LateUpdate() {
        // Runs after animation each frame, so while the Move clip plays the body is held at zero
        // rotation.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Move")) {
            gameObject.transform.rotation = Quaternion.Euler(0,0,0);
        }
    }

    void PlayAnimation(ArcherState state) {
        if(state == ArcherState.Idle) {
            if (dodge) {
                animator.Play("Dodge");
                dodge = false;
            }
            else if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !animator.GetCurrentAnimatorStateInfo(0).IsName("Attack") && !animator.GetCurrentAnimatorStateInfo(0).IsName("Dodge")) {
                animator.Play("Idle");
            }
        }
        else if (state == ArcherState.Ready) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Ready")) {
                animator.Play("Ready");
            }
        }
        else if (state == ArcherState.Attack) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Attack") && !animator.GetCurrentAnimatorStateInfo(0).IsName("AttackFinish")) {
                animator.Play("Attack");
            }
        }
        else if(state == ArcherState.Dodge) {
            if (!dodge) {
                animator.Play("Dodge");
                dodge = true;
            }
        }
        else if (state == ArcherState.Move) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Move")) {
                animator.Play("Move");
            }
        }
        else if (state == ArcherState.Death) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Death")) {
                animator.Play("Death");
            }
        }
        else if (state == ArcherState.Celebration) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Celebration")) {
                animator.Play("Celebration");
            }
        }
        else if (state == ArcherState.Stop) {
            // Entering Stop activates and initializes the break UI once.
            if (!statusBreakController.gameObject.activeSelf) {
                statusBreakController.gameObject.SetActive(true);
                statusBreakController.initialization();
            }
            ShowTap();
        }

        // Any other state hides and clears the break UI.
        if(state != ArcherState.Stop && statusBreakController.gameObject.activeSelf) {
            statusBreakController.gameObject.SetActive(false);
            statusBreakController.Clear();
        }
    }

    void ShowTap() {
        // Each touch that began places a tapObject under mainUI at the cam world point, with z 0
        // and half scale.
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                Vector3 cTouch = cam.ScreenToWorldPoint(touch.position);
                GameObject tap = Instantiate(tapObject);
                tap.transform.parent = mainUI.transform;
                tap.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                tap.transform.position = new Vector3(cTouch.x, cTouch.y, 0);
            }
        }
    }

    void RotateTO(GameObject from, GameObject to, float offset) {
        // Yaw in degrees comes from atan2(dx, dz) plus offset, keeping pitch and roll. For
        // example, a target straight along +x gives 90.
        float angle = 180.0f / Mathf.PI * Mathf.Atan2(to.transform.position.x - from.transform.position.x, to.transform.position.z - from.transform.position.z);
        from.transform.rotation = Quaternion.Euler(from.transform.rotation.eulerAngles.x, angle+offset, from.transform.rotation.eulerAngles.z);
    }

    void ShowListStatusToGame(List<StatusAlimentsData> statusAliment) {
        if(statusAliment.Count > 0) {
            for (int i = 0; i < statusAliment.Count; i++) {
                if(statusAliment[i].statusAliment == StatusAliments.Freeze) {
                    if (showArrayStatus[0] == null) {
                        // The freeze effect is spawned once at the archer's position and scaled by
                        // the stat height on all axes.
                        showArrayStatus[0] = Instantiate(GameObject.FindGameObjectWithTag("Director").GetComponent<StatusLiberyV001>().freeze, transform.position, Quaternion.identity) as GameObject;
                        float height = GetComponent<ArcherStatV001>().height;
                        showArrayStatus[0].transform.localScale = new Vector3(height, height, height);
                    }
                }
                else if (statusAliment[i].statusAliment == StatusAliments.Poison) {
                    if (showArrayStatus[1] == null) {

                    }
                }
            }
        }
    }
}
