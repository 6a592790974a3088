/*
 * Moves a target transform between two parents depending on whether this object has children, then
 * asks the card holder to lay out again. Unity calls OnTransformChildrenChanged when children are
 * added or removed. Start makes the target default to this object.
 */
using UnityEngine;

public class ChildEvent : MonoBehaviour
{
    public Transform hasChildTransform;
    public Transform noChildTransform;
    public CardHolder cardholder;
    public Transform target;

    private void Start()
    {
        if(target == null)
        {
            target = transform;
        }
    }

    private void OnTransformChildrenChanged()
    {
        CheckChildStatus();
    }

    void CheckChildStatus()
    {
        bool hasChild = transform.childCount > 0;

        if (hasChild)
        {
            target.transform.SetParent(hasChildTransform);
            // The sibling index comes from this object's name as a number, minus one; an object
            // named "3" goes to index 2. A name that is not a number makes int.Parse throw.
            target.transform.SetSiblingIndex(int.Parse(gameObject.name) - 1);
            cardholder.UpdateCards();
        }
        else if (!hasChild)
        {
            target.transform.SetParent(noChildTransform);
            cardholder.UpdateCards();
        }
    }
}
