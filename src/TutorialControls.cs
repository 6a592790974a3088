/*
 * Singleton panel that shows a hovered card's sprite or a tooltip text by setting a Show bool on
 * the card or tooltip animator. InteractableController turns HoverablesAllowed on at launch and
 * off at cleanup. The flag gates only the show calls, so hide calls always take effect.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialControls : MonoBehaviour
{
    public static TutorialControls Instance;

    [Header("General")]
    public bool HoverablesAllowed = false;
    
    [Header("Tooltip")]
    public TMP_Text tooltipText;
    public GameObject tooltipPanel;
    public Animator tooltipAnimator;

    [Header("Card")]
    public Image CardImage;
    public GameObject cardPanel;
    public Animator CardAnimator;
    
    private static readonly int Card_Show = Animator.StringToHash("Show");
    /// <summary>
    /// Both hashes are of "Show"; they differ only in which animator they are used with.
    /// </summary>
    private static readonly int Tooltip_Show = Animator.StringToHash("Show");

    private void Awake()
    {
        Instance = this;
    }

    public void ShowTooltip(string _tooltip)
    {
        if (!HoverablesAllowed)
        {
            return;
        }
        
        this.tooltipText.text = _tooltip;
        this.tooltipAnimator.SetBool(Tooltip_Show, true);
    }

    public void HideTooltip()
    {
        this.tooltipAnimator.SetBool(Tooltip_Show, false);
    }

    public void ShowCard(Sprite _cardImage)
    {
        if (!this.HoverablesAllowed)
        {
            return;
        }
        
        this.CardImage.sprite = _cardImage;
        this.CardAnimator.SetBool(Card_Show, true);
    }

    public void HideCard()
    {
        this.CardAnimator.SetBool(Card_Show, false);
    }

    public void SetHoverablesAllowed(bool _isAllowed)
    {
        this.HoverablesAllowed = _isAllowed;
    }
}
