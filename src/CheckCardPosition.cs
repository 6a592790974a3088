/*
 * Handles a dragged card. Picking it up moves it under the drag parent, and dropping snaps it into
 * the board slot if its 2D trigger currently overlaps that slot, otherwise back into the deck
 * slot. Entering and leaving the board slot turns that slot's glow highlight on and off.
 */
using UnityEngine;

public class CheckCardPosition : MonoBehaviour
{
    public Transform position_deck, position_board, parent;

    bool isOverBoard, isOverDeck;

    public void OnDrop()
    {
        if (isOverBoard)
        {
            // Setting parent keeps the world position, so ResetTransforms then snaps the card onto
            // the slot's origin.
            transform.parent = position_board;
            ResetTransforms();
        }
        else 
        {
            transform.parent = position_deck;
            ResetTransforms();
        }
        
    }

    public void OnPickUp()
    {
        transform.parent = parent;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    void ResetTransforms()
    {
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == position_board.gameObject)
        {
            position_board.GetComponent<CardPos>().glowHighlight.SetActive(true);
            isOverBoard = true;

        }
       
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == position_board.gameObject)
        {
            position_board.GetComponent<CardPos>().glowHighlight.SetActive(false);
            isOverBoard = false;
        }
    }
}
