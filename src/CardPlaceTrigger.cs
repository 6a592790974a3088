/*
 * Raises OnPlaceEvent when a card that is currently held (IsReadyToMove) enters this trigger while
 * the game is not paused.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class CardPlaceTrigger : MonoBehaviour
{
    public UnityEvent OnPlaceEvent;

    private void OnTriggerEnter(Collider other)
    {
        CardAnimator card = other.GetComponent<CardAnimator>();

        if (card != null)
        {
            if (card.IsReadyToMove())
            {
                if (Time.timeScale > 0)
                {
                    OnPlaceEvent.Invoke();
                }
            }
        }
    }
   

}
