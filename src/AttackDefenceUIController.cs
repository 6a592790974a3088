/*
 * Drives a pair of attack and defence animators from a serialized AttackDefenceState. StateDetails
 * applies each state through the controller that the state itself references. When the state is
 * active, both animators are forced on, and the two scores are written through a TextController on
 * the same GameObject as each animator, if one is present.
 */
using System;
using UnityEngine;
using Button = UnityEngine.UI.Button;

public class AttackDefenceUIController : MonoBehaviour
{
    public Animator attack;
    public Animator defence;

    public void SetState(AttackDefenceState state)
    {
        if (state.active)
        {
            this.attack.SetTrigger("force_on");
            this.defence.SetTrigger("force_on");

            var attackText = this.attack.GetComponent<TextController>();
            if (attackText != null)
            {
                attackText.SetText(state.attackScore);
            }
            var defenceText = this.defence.GetComponent<TextController>();
            if (defenceText != null)
            {
                defenceText.SetText(state.defenceScore);
            }
            
            // Returning here stops the force_off triggers below from being set on the same call.
            // When the state is inactive, the score texts keep whatever they last showed.
            return;
        }
        
        this.attack.SetTrigger("force_off");
        this.defence.SetTrigger("force_off");
    }
}

[Serializable]
public class AttackDefenceState
{
    public string Name;
    public AttackDefenceUIController controller;
    public bool active;
    public string attackScore;
    public string defenceScore;
}
