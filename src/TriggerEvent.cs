/*
 * Receives Unity's 2D trigger-enter callback; the handler body takes no action.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        
    }
}
