/*
 * Plays this object's animator "on" trigger when the object is enabled and its "off" trigger when
 * it is disabled.
 */
using UnityEngine;

public class CardBlackoutPatch : MonoBehaviour
{
    public Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }


    private void OnEnable()
    {
        // Clearing the opposite trigger first stops one still pending from the last disable from
        // firing after "on".
        animator.ResetTrigger("off");
        animator.SetTrigger("on");
    }

    private void OnDisable()
    {
        animator.ResetTrigger("on");
        animator.SetTrigger("off");
    }
}
