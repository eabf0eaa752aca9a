/*
 * Runs a walk, attack and leave cycle for the hulk as a state machine stepped once per frame in
 * Update. The hulk moves right along local x until it reaches goalPos.x, then plays Attack and
 * starts a coroutine that waits 10 seconds before switching to WalkOff. Once past offscreenRight.x
 * it becomes Dead, which deactivates the object on the next frame. SetHulkActive restarts the
 * cycle from startPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicHulkController : MonoBehaviour {
    private enum HulkState {
        Dead,
        Walking,
        Attacking,
        WalkOff
    }

    /// <summary>
    /// Defaults to Dead, the first enum member, so the first Update hides the hulk until
    /// SetHulkActive is called.
    /// </summary>
    private HulkState state;

    [SerializeField] private GameObject hulkObject;
    [SerializeField] private Animator hulkAnimator;
    [SerializeField] private Vector3 goalPos;
    [SerializeField] private Vector3 offscreenRight;
    [SerializeField] private float walkSpeed;

    private Vector3 startPos;

    //  Used to understand if the hulk is standing on the building and waiting
    private bool alreadyWaiting;

    void Start() {
        hulkObject = gameObject;
        // Captured here before Reset, so every Reset returns the hulk to the position it had when
        // first started.
        startPos = transform.localPosition;
        Reset();
    }

    void Update() {
        switch (state) {
            case HulkState.Dead:
                gameObject.SetActive(false);

                break;

            case HulkState.Walking:
                if (transform.localPosition.x < goalPos.x) {
                    transform.Translate(walkSpeed * Time.deltaTime, 0.0f, 0.0f);
                }else {
                    state = HulkState.Attacking;
                    hulkAnimator.Play("Attack");
                }

                break;

            case HulkState.Attacking:
                // Update reaches this case every frame during the attack; the flag limits each
                // attack to one waiting coroutine.
                if (!alreadyWaiting) {
                    alreadyWaiting = true;
                    
                    StartCoroutine(WaitTimeThenLeave());
                }

                break;

            case HulkState.WalkOff:
                if (transform.localPosition.x < offscreenRight.x) {
                    transform.Translate(walkSpeed * Time.deltaTime, 0.0f, 0.0f);
                }else {
                    state = HulkState.Dead;
                    Reset();
                }

                break;
        }
    }

    public void HitBuilding() {
        // Only forwards the hit to the game controller; the hulk's own state does not change.
        GameController.Instance.HulkSmash();
    }

    //  This wait time keeps the hulk attacking before it walks off
    IEnumerator WaitTimeThenLeave() {
        yield return new WaitForSeconds(10);

        state = HulkState.WalkOff;
        hulkAnimator.Play("Move");
        alreadyWaiting = false;
    }

    public void Reset() {
        transform.localPosition = startPos;
        hulkAnimator.Play("Move");
    }

    public void SetHulkActive() {
        gameObject.SetActive(true);
        Reset();
        state = HulkState.Walking;
    }
}
