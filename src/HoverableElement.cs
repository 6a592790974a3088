/*
 * Shows a card image or a tooltip through TutorialControls while the pointer is over this UI
 * element, and uses DOTween to scale the card's tween target up on entry and back on exit. When
 * hasExternalTrigger is set, pointer events are ignored, and other code calls HoverElement and
 * UnhoverElement directly. Nothing happens while the component is disabled, and showing also
 * requires TutorialControls to allow hoverables.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

// This script is intended to be added to a panel in the UI that will hover when the mouse enters.
public class HoverableElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private const float yPositionHovered = 0.1f;
    private const float yPositionUnhovered = -0.1f;
    private const float scaleHovered = 1.1f;
    private const float scaleUnhovered = 1f;
    private const float tweenTime = 0.5f;

    public bool isCard = false;
    public bool isTooltip = false;

    public bool hasExternalTrigger = false;

    private float lastY = 0;

    [Header("Card")]
    public Sprite hoverCardSprite;
    public RectTransform tweenTarget;

    [Header("Tooltip")]
    public string hoverTooltip;

    /// <summary>
    /// Mirrors the enabled state, so direct calls from an external trigger are ignored while the
    /// component is disabled.
    /// </summary>
    private bool isHoverable = false;

    private void OnEnable()
    {
        this.isHoverable = true;
    }
    
    private void OnDisable()
    {
        this.isHoverable = false;
    }

    public void HoverElement()
    {
        if (!this.isHoverable)
        {
            return;
        }

        if (!TutorialControls.Instance.HoverablesAllowed)
        {
            return;
        }


        // The card and tooltip flags are independent, so one element can show both. tweenTarget
        // must be set whenever isCard is on.
        if (isCard)
        {
            TutorialControls.Instance.ShowCard(hoverCardSprite);
            tweenTarget.DOScale(scaleHovered, tweenTime);
        }

        if (isTooltip)
        {
            TutorialControls.Instance.ShowTooltip(hoverTooltip);
        }
    }

    /// <summary>
    /// Unlike HoverElement, this skips the HoverablesAllowed check, so a card or tooltip shown
    /// earlier can still be hidden after hoverables are switched off.
    /// </summary>
    public void UnhoverElement()
    {
        if (!this.isHoverable)
        {
            return;
        }

        if (isCard)
        {
            TutorialControls.Instance.HideCard();
            tweenTarget.DOScale(scaleUnhovered, tweenTime);
        }

        if (isTooltip)
        {
            TutorialControls.Instance.HideTooltip();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (hasExternalTrigger)
        {
            return;
        }

        HoverElement();
    }
    
    public void OnPointerExit(PointerEventData eventData)
    {
        if (hasExternalTrigger)
        {
            return;
        }

        UnhoverElement();
    }
}
