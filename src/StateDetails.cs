/*
 * Stores a full snapshot of the tutorial scene and reapplies it in EnforceState. The snapshot
 * covers UI panels, hand height, camera, card positions and facing for both players, UI object
 * statuses, and the energy and attack/defence displays. Before applying it, EnforceState clears
 * transient state: it hides the end panel, stops the arrows and cleans up any active interactable.
 * Card anchors come from StateController unless a card's Location is Other, in which case the
 * card's own OtherLocation object is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateDetails : MonoBehaviour
{
    public GameObject UIParent;
    public bool UIActive;

    public bool EnforceMoveCamera = true;
    
    public ECameraPosition CameraPosition;

    public List<CardState> IrasCards = new List<CardState>();
    public List<CardState> RhinarsCards = new List<CardState>();
    
    public List<UIState> UIObjects = new List<UIState>();
    public List<EnergyState> EnergyStates = new List<EnergyState>();
    public List<AttackDefenceState> AttackDefenceStates = new List<AttackDefenceState>();
    
    public List<GameObject> AlwaysOff = new List<GameObject>();

    public bool RhinarFlippedUp = true;
    public bool BoneBasherFlippedUp = true;
    public CardAnimator Rhinar;
    public CardAnimator BoneBasher;

    public bool HandLow;

    public bool FirstRhinarDefenceInGraveyard = true;
    public bool SecondRhinarDefenceInGraveyard;

    public void EnforceState()
    {
        GameManager.Instance.PanelEndUI.SetActive(false);

        ArrowGenerator.instance.StopGeneratingArrows();

        // Cleanup calls TimelineController.Play, so enforcing a state resumes a timeline that an
        // interactable had paused.
        GameManager.Instance.CleanupActiveInteractable();

        GameManager.Instance.SetHandLow(HandLow);

        // UIParent needs an Animator in both branches. In the inactive branch it is not
        // deactivated, only sent the "off" trigger.
        if (UIActive)
        {
            UIParent.SetActive(true);
            UIParent.GetComponent<Animator>().SetTrigger("force_on");
        }
        else
        {
            UIParent.GetComponent<Animator>().SetTrigger("off");
        }
        
        StateController.instance.EnforceOneToTen();
        Rhinar.ForceFlipped(RhinarFlippedUp);
        BoneBasher.ForceFlipped(BoneBasherFlippedUp);
        
        // With EnforceMoveCamera off, the camera stays where it is.
        if(EnforceMoveCamera)
            StateController.instance.SetCameraPosition(this.CameraPosition);

        foreach (var _ic in IrasCards)
        {
            // When StateController has no entry for the location, this passes a null transform,
            // and a warning has already been logged.
            if (_ic.Location == CardLocation.Other)
            {
                _ic.Card.ForceToPosition(_ic.OtherLocation.transform);
            }
            else
            {
                _ic.Card.ForceToPosition(StateController.instance.GetIraCardLocation(_ic.Location));
            }

            // The enforceUnspawned step runs after positioning and flipping.
            _ic.Card.ForceFlipped(_ic.flippedUp);
            if (_ic.enforceUnspawned)
            {
                _ic.Card.SetPrespawned();
            }
            
            // ReturnSorting(0f) is applied to Ira's cards in this loop only.
            _ic.Card.ReturnSorting(0f);
        }

        foreach (var _rc in RhinarsCards)
        {
            if (_rc.Location == CardLocation.Other)
            {
                _rc.Card.ForceToPosition(_rc.OtherLocation.transform);
            }
            else
            {
                _rc.Card.ForceToPosition(StateController.instance.GetRhinarCardLocation(_rc.Location));
            }

            _rc.Card.ForceFlipped(_rc.flippedUp);
            if (_rc.enforceUnspawned)
            {
                _rc.Card.SetPrespawned();
            }
        }

        foreach (var _uio in UIObjects)
        {
            // UIObject needs an Animator, and also a TextController when SetText is on.
            _uio.UIObject.GetComponent<Animator>().SetTrigger(_uio.CurrentStatus.GetTriggerName());

            if (_uio.SetText)
            {
                _uio.UIObject.GetComponent<TextController>().SetText(_uio.Text);
            }
        }

        foreach (var _o in AlwaysOff)
        {
            // Objects with an Animator stay active and only receive force_off. Objects without one
            // are deactivated.
            var anim = _o.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("force_off");
            }
            else
            {
                _o.SetActive(false);
            }
        }
        
        foreach (var _energyState in EnergyStates)
        {
            // Each state carries its own controller reference, which must be set.
            _energyState.controller.SetState(_energyState);
        }
        
        foreach (var _attackDefenceState in AttackDefenceStates)
        {
            _attackDefenceState.controller.SetState(_attackDefenceState);
        }
    }
}

/// <summary>
/// The list an entry sits in, not CardOwner, decides whose anchors are used. When Location is
/// Other, OtherLocation supplies the anchor.
/// </summary>
[System.Serializable]
public class CardState
{
    public CardAnimator Card;
    public CardOwner CardOwner;
    public CardLocation Location;
    public GameObject OtherLocation;
    public bool flippedUp;
    public bool enforceUnspawned;
}

[System.Serializable]
public class UIState
{
    public GameObject UIObject;
    public UIStatus CurrentStatus;
    public bool SetText;
    public string Text;
    public bool EnergyController;
}

public static class UIStatusExtensions
{
    public static string GetTriggerName(this UIStatus status)
    {
        // A status that matches none of the three arms makes this switch expression throw at
        // runtime.
        return status switch
        {
            UIStatus.On => "force_on",
            UIStatus.Off => "force_off",
            UIStatus.Used => "force_used"
        };
    }
}
