/*
 * Drives one card's look and motion: flip and spawn animations with a random-pitch sound, eased
 * moves into a parent slot, scaling, and press-and-release handling through a LeanSelectable. A
 * press (HandleClick) marks the card selected, raises its sorting with a child Canvas, straightens
 * it and stops map scrolling. A release (OnPointerUp, or GameManager's unpause event) deselects it
 * and eases it back into its current parent. Touching a trigger while selected instead moves it
 * into that trigger's parent. The flip methods keep isFacingUp, the animation and the box collider
 * in step, and Update uses isFacingUp to switch the tooltip.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;
using Lean.Common;
using UnityEngine.EventSystems;



public class CardAnimator : MonoBehaviour, IPointerUpHandler
{
    public bool isFacingUp;
    public AnimationCurve Ease;
    public float movementDuration;
    Animator animator;

    public bool startSpawned;
    public bool CanBeMoved;

    public bool YoureTheCardGoing = true;
    LeanSelectable selectable;
    public GameObject MoveableGlow;

    AudioSource audiosource;

    BoxCollider bc;

    public HoverableElement hoverableTooltip;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        selectable = GetComponent<LeanSelectable>();
        audiosource = GetComponent<AudioSource>();
        bc = GetComponent<BoxCollider>();

        // Playing at normalized time 1 jumps to the clip's last frame, so a pre-spawned card
        // starts already showing its face, or its back, without animating.
        if (startSpawned)
        {
            if (isFacingUp)
            {
                animator.Play("FlipUp", 0, 1);
                if (bc != null)
                {
                    bc.enabled = true;
                }

            }
            else
            {
                animator.Play("FlipDown", 0, 1);
                if (bc != null)
                {
                    bc.enabled = false;
                }

            }
        }
        hoverableTooltip = GetComponentInChildren<HoverableElement>();
    }

    public void SetYoureTheCardGoing(bool isGoing)
    {
        YoureTheCardGoing = isGoing;
    }


    /// <summary>
    /// Created on the first BringToFrontDelay call on the "Orientation" child and reused
    /// afterwards; raising and restoring sorting only toggles overrideSorting.
    /// </summary>
    Canvas canvas;
    public void BringToFront(float delay)
    {
        // Invoke finds the method by its name string, so this string must match the private
        // method's name.
        Invoke("BringToFrontDelay", delay);
    }

    public void ReturnSorting(float delay)
    {
        Invoke("ReturnSortingDelay", delay);
    }


    private void Update()
    { 
        if(hoverableTooltip != null)
        {
            hoverableTooltip.enabled = isFacingUp;
        }
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable limits unpause handling to enabled
        // cards. On unpause, HandleClickUp releases a card that was being held when the game
        // paused.
        GameManager.unPauseEvent.AddListener(HandleClickUp);
    }

    private void OnDisable()
    {

        GameManager.unPauseEvent.RemoveListener(HandleClickUp);
    }

    private void BringToFrontDelay()
    {
        // If there is no "Orientation" child, canvas stays null and the method changes nothing.
        // Sorting order 100 draws the card above canvases with lower orders.
        if (canvas == null)
        {
            Transform orientation = transform.Find("Orientation");
            if (orientation != null)
            {
                Debug.Log("Added canvas");

                canvas = orientation.gameObject.AddComponent<Canvas>();
            }
        }
        if (canvas != null)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;
        }
    }

    void ReturnSortingDelay()
    {
        if (canvas != null)
        {
            canvas.overrideSorting = false;
        }
    }

    public void ChangeToPosition(Transform t)
    { 

        if (GameManager.Instance.IsGraveyardTransform(t) && hoverableTooltip != null)
        {
            hoverableTooltip.enabled = false;

        }
        StartCoroutine(LerpToPosition(t, movementDuration));
    }

    /// <summary>
    /// Gives the end state of LerpToPosition at once: the card becomes a child of t with unit
    /// scale, zero offset and no local rotation.
    /// </summary>
    public void ForceToPosition(Transform t)
    {
        transform.SetParent(t);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void SetPrespawned()
    {
        animator.Play("PreSpawn");
    }

    public void ForceFlipped(bool _up)
    {
        if (_up)
        {
            animator.Play("Card_Up");
            isFacingUp = true;
            if (bc != null)
            {
                bc.enabled = true;
            }

        }
        else
        {
            animator.Play("Card_Down");
            isFacingUp = false;
            if (bc != null)
            {
                bc.enabled = false;
            }

        }
    } 

    /// <summary>
    /// Returns when the card already faces the requested way. Otherwise the card currently faces
    /// !_up, so ForceFlipped(!_up) first snaps it to that face's static clip, then FlipRandom
    /// toggles it. For example, with _up true and face down, Card_Down plays, then FlipUp plays and
    /// isFacingUp becomes true.
    /// </summary>
    public void FlipCard(bool _up)
    {
        if (isFacingUp == _up)
            return;
 
        ForceFlipped(!_up);
        animator.StopPlayback();
        FlipRandom();
    }


    public void ChangeScale(float scale)
    {
        StartCoroutine(LerpScale(scale));
    }

    /// <summary>
    /// Unlike the bool overload, this toggles the current face after the delay, whichever way it is
    /// facing.
    /// </summary>
    public void FlipCard(float delay)
    {
        Invoke("FlipRandom", delay);
    }

    public void Spawn(float delay)
    {
        Invoke("SpawnRandom", delay);
    }
    void SpawnRandom()
    {
        if (isFacingUp)
        {
            animator.Play("Spawn");
        }
        else
        {
            animator.Play("Spawn_Down");
        }
        // A pitch picked between 0.8 and 1.2 makes repeated spawn sounds vary.
        audiosource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);

        audiosource.Play();
    }
    /// <summary>
    /// Toggles the face. The clip, isFacingUp and the collider change together; the collider is on
    /// only while the card shows its face.
    /// </summary>
    void FlipRandom()
    {
        if (isFacingUp)
        {
            animator.Play("FlipDown");
            isFacingUp = false;
            if (bc != null)
            {
                bc.enabled = false;
            }

        }
        else
        {
            animator.Play("FlipUp");
            isFacingUp = true;
            if (bc != null)
            {
                bc.enabled = true;
            }

        }
        audiosource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);

        audiosource.Play();
    }

    public void HandleClick()
    {

        // Presses are ignored on cards that may not be moved and while the game is paused
        // (timeScale 0 or below).
        if (!CanBeMoved)
            return;

        if (Time.timeScale <= 0)
        {
            return;
        }

        selectable.SelfSelected = true;
        BringToFront(0);
        StartCoroutine(LerpRotationZero(0.1f));
        ArrowGenerator.instance.StopGeneratingArrows();

        GameManager.Instance.DisableMapScrolling();
    }

    /// <summary>
    /// Map scrolling is turned back on before any early return, so every release restores
    /// scrolling, even for a card that was not selected. The rest runs only for a selected card
    /// while time is running.
    /// </summary>
    public void HandleClickUp()
    {
        GameManager.Instance.EnableMapScrolling();

        if (selectable != null)
        {
            if (selectable.SelfSelected == false)
            {
                return;
            }
        }

        if (Time.timeScale <= 0) 
        {
            return;
        }

        if (selectable == null)
        {
            return;
        }


        selectable.SelfSelected = false;
        // Easing back into its own parent returns a released card to its slot's zero offset.
        StartCoroutine(LerpToPosition(transform.parent.transform, 0.15f));
        ReturnSorting(0);
    }


    /// <summary>
    /// The card is reparented first, so the blend runs in the new parent's local space, from its
    /// current local pose toward unit scale, zero position and identity rotation. SetParent with
    /// its default arguments keeps the world pose, so the card visibly slides from where it was.
    /// The closing assignments snap the card exactly, because the loop stops before reaching 1.
    /// </summary>
    System.Collections.IEnumerator LerpToPosition(Transform position, float duration)
    {

        transform.SetParent(position);
        Vector3 start = transform.localScale;

        Vector3 startPos = transform.localPosition;
        Quaternion startRot = transform.localRotation;

        for (float age = 0f; age < duration; age += Time.deltaTime)
        {
            float rawPercent = Mathf.Clamp01(age / duration);
            float percent = Ease.Evaluate(rawPercent);
            transform.localScale = Vector3.Lerp(start, Vector3.one, percent);
            transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, percent);
            transform.localRotation = Quaternion.Lerp(startRot, Quaternion.identity, percent);
            yield return null;
        }

        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    System.Collections.IEnumerator LerpRotationZero(float duration)
    {
        Quaternion startRot = transform.rotation;
        // This eases world rotation, not local rotation, so a held card ends up upright on screen
        // whatever its parent's rotation.
        Quaternion endRot = Quaternion.Euler(Vector3.zero);
        for (float age = 0f; age < duration; age += Time.deltaTime)
        {
            float rawPercent = Mathf.Clamp01(age / duration);
            float percent = Ease.Evaluate(rawPercent);
            transform.rotation = Quaternion.Lerp(startRot, endRot, percent);
            yield return null;
        }

        transform.rotation = endRot;
    }


    System.Collections.IEnumerator LerpScale(float scale)
    {
        Vector3 start = transform.localScale;
        Vector3 finish = Vector3.one * scale;

        // Uses the same movementDuration as ChangeToPosition. If it is 0 or less, the scale jumps
        // straight to finish.
        for (float age = 0f; age < movementDuration; age += Time.deltaTime)
        {
            float rawPercent = Mathf.Clamp01(age / movementDuration);
            float percent = Ease.Evaluate(rawPercent);
            transform.localScale = Vector3.Lerp(start, finish, percent);
            yield return null;
        }

        transform.localScale = finish;
    }



    /// <summary>
    /// This acts only while the card is held. The card drops into the parent of the collider it
    /// touched, for example the slot that owns that trigger collider.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (selectable.SelfSelected)
        {
            selectable.SelfSelected = false;

            StartCoroutine(LerpToPosition(other.transform.parent.transform, 0.15f));
            ReturnSorting(0);
        }
    }

    /// <summary>
    /// CardPlaceTrigger reads this to decide whether an entering card is being placed.
    /// </summary>
    public bool IsReadyToMove()
    {
        return selectable.SelfSelected;
    }




    /// <summary>
    /// Also switches the box collider, which overrides the face-based collider state that the flip
    /// methods set.
    /// </summary>
    public void CardMoveable(bool isCardMoveable)
    {
        CanBeMoved = isCardMoveable;
        MoveableGlow.SetActive(isCardMoveable);
        bc.enabled = isCardMoveable;
    }

    void OnMouseEnter()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HandleClickUp();
    }
}
