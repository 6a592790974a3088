/*
 * Holds the highlight and indicator glow objects of a card slot.
 */
using UnityEngine;

public class CardPos : MonoBehaviour
{
    public GameObject glowHighlight;
    public GameObject glowIndicator;
}
