/*
 * Checks that StateDetails objects in the built scene, applied directly or through
 * PlayableStateSwitcher and NonInteractableController, force the board, camera target, indicators,
 * hand pose and card parent. State fetches a scene object's StateDetails by name.
 */
using UnityEngine;
using Xunit;

public class StateTests : TutorialSceneTest
{
    private static StateDetails State(string name) => Find(name).GetComponent<StateDetails>();

    [Fact]
    public void Job15_EnforceStateForcesBoardCameraIndicatorsAndHand()
    {
        var state = State("Interactable One State");
        state.HandLow = true;
        var rhinar = state.Rhinar.GetComponent<Animator>();
        Find("PanelEndUI").SetActive(true);
        StateController.instance.onetoTen.SetActive(true);
        var switcher = new GameObject("Switcher").AddComponent<PlayableStateSwitcher>();
        switcher.State = state;
        // After 1.1 s the end panel and onetoTen are hidden, the blackout is transparent, the hand
        // is low, the camera target is at the board view and the energy and attack animators are
        // forced on.
        switcher.EnforceState();
        EngineHost.Run(1.1f);

        Assert.False(Find("PanelEndUI").activeSelf);
        Assert.False(StateController.instance.onetoTen.activeSelf);
        Assert.Equal(0, Find("Blackout").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal((true, false), (gm.IraHandAni.GetBool("low"), gm.IraHandAni.GetBool("norm")));
        Assert.True(rhinar.GetCurrentAnimatorStateInfo(0).IsName("Card_Up"));
        Assert.Equal(Find("BoardView").transform.position, Find("Camera Target").transform.position);
        Assert.Equal("Arsenal", TutorialScene.Card.transform.parent.name);
        Assert.True(Find("Energy 2").GetComponent<Animator>().GetBool("force_on"));
        Assert.True(Find("Attack").GetComponent<Animator>().GetBool("force_on"));

        gm.SetHandLow(false);
        Assert.Equal((false, true), (gm.IraHandAni.GetBool("low"), gm.IraHandAni.GetBool("norm")));
        var nonInteractable = new GameObject("Section").AddComponent<NonInteractableController>();
        TutorialScene.Set(nonInteractable, "State", State("Prime State"));
        nonInteractable.EnforceState();
        Assert.Equal("1", TutorialScene.Card.transform.parent.name);
        // After a launch, Pause and Play set the timeline speed to 0 and back to 1.
        Launch(eSection.SectionOne);
        nonInteractable.Pause();
        Assert.Equal(0, TimelineSpeed);
        nonInteractable.Play();
        Assert.Equal(1, TimelineSpeed);
    }

    [Fact]
    public void EnforceStateWithAnOtherOrAMissingLocation()
    {
        var state = State("Prime State");
        var other = new GameObject("Table");
        // An Other location parents the card to OtherLocation; Graveyard leaves it with no parent
        // in this state.
        state.IrasCards[0].Location = CardLocation.Other;
        state.IrasCards[0].OtherLocation = other;
        state.EnforceState();
        Assert.Same(other.transform, TutorialScene.Card.transform.parent);

        state.IrasCards[0].Location = CardLocation.Graveyard;
        state.EnforceState();
        Assert.Null(TutorialScene.Card.transform.parent);
    }
}
