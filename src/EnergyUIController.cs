/*
 * Sets three energy animators from an EnergyState, mapping each EnergyStatus to a trigger name
 * through GetTriggerName. StateDetails calls SetState once per state, through the controller
 * stored in that state.
 */
using System;
using UnityEngine;

public class EnergyUIController : MonoBehaviour
{
    public Animator EnergyOne;
    public Animator EnergyTwo;
    public Animator EnergyThree;

    /// <summary>
    /// The first two animators are skipped when null or destroyed; all three share the force_on,
    /// force_off and force_used trigger names.
    /// </summary>
    public void SetState(EnergyState state)
    {
        if (this.EnergyOne != null)
        {
            this.EnergyOne.SetTrigger(state.OneStatus.GetTriggerName());
        }
        if (this.EnergyTwo != null)
        {
            this.EnergyTwo.SetTrigger(state.TwoStatus.GetTriggerName());
        }
        if (this.EnergyThree != null)
        {
            this.EnergyThree.SetTrigger(state.ThreeStatus.GetTriggerName());
        }
    }
}

[Serializable]
public class EnergyState
{
    public string Name;
    public EnergyUIController controller;
    public EnergyStatus OneStatus;
    public EnergyStatus TwoStatus;
    public EnergyStatus ThreeStatus;
}

public static class EnergyStatusExtensions
{
    public static string GetTriggerName(this EnergyStatus status)
    {
        // A status that matches none of the three arms makes this switch expression throw at
        // runtime.
        return status switch
        {
            EnergyStatus.On => "force_on",
            EnergyStatus.Off => "force_off",
            EnergyStatus.Used => "force_used"
        };
    }
}
