/*
 * Moves this object between the hand and deck parents. Assigning Transform.parent keeps the world
 * position, so only the hierarchy changes.
 */
using UnityEngine;

public class ParentController : MonoBehaviour
{
    public Transform HandParent;
    public Transform DeckParent;

    public void ParentToHand()
    {
        this.transform.parent = this.HandParent;
    }

    public void ParentToDeck()
    {
        this.transform.parent = this.DeckParent;
    }
}
