/*
 * Exercises the card, arrow and interactable parts of the built tutorial scene; TutorialSceneTest
 * has already built it and stepped one frame, and Launch jumps the game manager to a section.
 * Triggers and pointer callbacks are raised with SendMessage or direct calls, since no physics or
 * input runs. The timeline's speed and the card's parent name show where the interactable flow
 * stands.
 */
using Lean.Touch;
using PathCreation;
using UnityEngine;
using Xunit;

public class CardTests : TutorialSceneTest
{
    [Fact]
    public void Job10_InteractableSectionLaunchesAndCleansUp()
    {
        Launch(eSection.SectionTwo);
        // 4.1 s into Section Two the interactable has begun: hovering and card movement are on and
        // the timeline is held at speed 0; two more seconds bring a guide arrow.
        EngineHost.Run(4.1f);
        var interactable = TutorialScene.Interactable;
        Assert.Same(interactable, gm.ActiveInteractable);
        Assert.True(TutorialScene.TutorialControls.HoverablesAllowed);
        Assert.True(TutorialScene.Card.CanBeMoved);
        Assert.Equal(0, TimelineSpeed);
        EngineHost.Run(2);
        Assert.NotNull(Object.FindAnyObjectByType<Arrow>());

        // Cleanup turns those flags off and sets the timeline back to speed 1; EnforceState then
        // puts the card in the arsenal.
        gm.CleanupActiveInteractable();
        Assert.Null(gm.ActiveInteractable);
        Assert.False(TutorialScene.TutorialControls.HoverablesAllowed);
        Assert.False(TutorialScene.Card.CanBeMoved);
        Assert.Equal(1, TimelineSpeed);
        interactable.EnforceState();
        Assert.Equal("Arsenal", TutorialScene.Card.transform.parent.name);
    }

    [Fact]
    public void Job11_GuideArrowsFlyFromStartToEndEveryTwoSeconds()
    {
        var from = new GameObject("From").transform;
        var to = new GameObject("To").transform;
        to.position = new Vector3(4, 0, 0);
        ArrowGenerator.instance.StartGeneratingArrows(from, to);
        // The first arrow appears between 1.9 s and 2.1 s.
        EngineHost.Run(1.9f);
        Assert.Null(Object.FindAnyObjectByType<Arrow>());
        EngineHost.Run(0.2f);
        var arrow = Object.FindAnyObjectByType<Arrow>();
        var path = arrow.move.pc.bezierPath;
        // The middle control point lies midway between the ends at (2, 0, 0), pushed 2 along -z;
        // with a mid-point height of 1 the same ends give (2, 0, -1).
        Assert.Equal((Vector3.zero, new Vector3(2, 0, -2), to.position), (path.GetPoint(0), path.GetPoint(1), path.GetPoint(2)));
        // The arrow's renderer and both trails switch on within 0.2 s of spawning.
        Assert.False(arrow.mr.enabled);
        EngineHost.Run(0.2f);
        Assert.True(arrow.mr.enabled && arrow.trailOne.emitting && arrow.trailTwo.emitting);
        ArrowGenerator.instance.StopGeneratingArrows();
        EngineHost.Run(3);
        // Comparing with == rather than Assert.Null lets a destroyed Unity object count as null.
        Assert.True(arrow == null);
        Assert.Null(Object.FindAnyObjectByType<Arrow>());

        ArrowGenerator.instance.testStart = to;
        ArrowGenerator.instance.testEnd = from;
        // TestGenerateArrow uses testStart and testEnd, so with them swapped the path starts at
        // the To object.
        ArrowGenerator.instance.TestGenerateArrow();
        Assert.Equal(to.position, Object.FindAnyObjectByType<Arrow>().move.pc.bezierPath.GetPoint(0));

        var test = new GameObject("Test").AddComponent<ArrowMovement>();
        test.gameObject.AddComponent<PathCreator>();
        (test.testing, test.testStart, test.testEnd, test.testMidPointHeight) = (true, from, to, 1);
        EngineHost.Step();
        Assert.Equal(new Vector3(2, 0, -1), test.pc.bezierPath.GetPoint(1));

        var splash = Object.FindAnyObjectByType<ArrowSplash>();
        // The prefab sits under an inactive parent, so FindAnyObjectByType finds only the spawned
        // copy, which appears at the trigger's position.
        splash.vfxPrefab = new GameObject("Vfx", typeof(Collider2D));
        splash.vfxPrefab.transform.SetParent(Make("Prefabs").transform);
        splash.SendMessage("OnTriggerEnter", TutorialScene.PlaceTrigger);
        Assert.Equal(TutorialScene.PlaceTrigger.transform.position, Object.FindAnyObjectByType<Collider2D>().transform.position);
    }

    [Fact]
    public void Job12_CardFlipsSpawnsMovesScalesAndSorts()
    {
        var card = Find("IraBlock").GetComponent<CardAnimator>();
        var animator = card.GetComponent<Animator>();
        var collider = card.GetComponent<BoxCollider>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("FlipUp") && collider.enabled);
        // FlipCard(false) shows on the next step: face down, collider and tooltip off, flip sound
        // playing; FlipCard(0.5f) turns it back up within 0.6 s.
        card.FlipCard(false);
        EngineHost.Step();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("FlipDown") && !card.isFacingUp && !collider.enabled);
        Assert.True(card.GetComponent<AudioSource>().isPlaying);
        Assert.False(card.hoverableTooltip.enabled);
        card.FlipCard(0.5f);
        EngineHost.Run(0.6f);
        Assert.True(card.isFacingUp && card.hoverableTooltip.enabled);
        // ForceFlipped and SetPrespawned set the animator state at once, while Spawn(0.1f) reaches
        // Spawn_Down only after its delay.
        card.ForceFlipped(false);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Card_Down"));
        card.Spawn(0.1f);
        EngineHost.Run(0.2f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Spawn_Down"));
        card.SetPrespawned();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("PreSpawn"));

        var graveyard = gm.GraveyardTransform;
        // Moving and scaling finish within 0.6 s, with the card centred in the graveyard at scale
        // 2; ForceToPosition reparents at once and resets the scale to 1.
        card.ChangeToPosition(graveyard);
        card.ChangeScale(2);
        EngineHost.Run(0.6f);
        Assert.Same(graveyard, card.transform.parent);
        Assert.Equal((Vector3.zero, Vector3.one * 2), (card.transform.localPosition, card.transform.localScale));
        card.ForceToPosition(gm.transform);
        Assert.Equal((gm.transform, Vector3.one), (card.transform.parent, card.transform.localScale));

        // BringToFront overrides the Orientation canvas sorting at order 100 on the next step, and
        // ReturnSorting drops the override.
        card.BringToFront(0);
        EngineHost.Step();
        var sorting = card.transform.Find("Orientation").GetComponent<Canvas>();
        Assert.Equal((true, 100), (sorting.overrideSorting, sorting.sortingOrder));
        card.ReturnSorting(0);
        EngineHost.Step();
        Assert.False(sorting.overrideSorting);
        card.CardMoveable(true);
        Assert.True(card.MoveableGlow.activeSelf && collider.enabled);
    }

    [Fact]
    public void Job13_DragTheCardIntoPlace()
    {
        Launch(eSection.SectionTwo);
        EngineHost.Run(4.1f);
        var card = TutorialScene.Card;
        var scrolling = Find("Main Camera").GetComponent<LeanDragCamera>();
        card.HandleClick();
        Assert.True(card.IsReadyToMove());
        Assert.False(scrolling.enabled);
        // Both sides of the trigger are raised by hand, then the pointer is released; within 0.2 s
        // scrolling is back, the interactable is gone, the timeline is in Section Three and the
        // card is in the arsenal.
        TutorialScene.PlaceTrigger.SendMessage("OnTriggerEnter", card.GetComponent<BoxCollider>());
        card.SendMessage("OnTriggerEnter", TutorialScene.PlaceTrigger);
        card.OnPointerUp(null);
        EngineHost.Run(0.2f);
        Assert.True(scrolling.enabled);
        Assert.False(card.IsReadyToMove());
        Assert.Null(gm.ActiveInteractable);
        Assert.Equal(eSection.SectionThree, gm.CurrentTimelineSection);
        Assert.Equal("Arsenal", card.transform.parent.name);
        // Replaying Section Two starts from the board before it, with the card back in the hand.
        TutorialScene.Sidemenu.PlayableSectionButtons[1].button.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("IraHand", card.transform.parent.parent.name);

        var pauser = Find("Timeline").GetComponent<ScrollPauser>();
        // ScrollPauser switches the main camera's LeanDragCamera off and on.
        pauser.DisableMapScrolling();
        Assert.False(scrolling.enabled);
        pauser.EnableMapScrolling();
        Assert.True(scrolling.enabled);
    }

    [Fact]
    public void CardIsNotTakenWhenNotMovableOrPausedAndNotPlacedUnlessHeld()
    {
        // Before CardMoveable the card ignores a click, and with timeScale 0 it still does.
        var card = TutorialScene.Card;
        card.HandleClick();
        Assert.False(card.IsReadyToMove());
        card.CardMoveable(true);
        Time.timeScale = 0;
        card.HandleClick();
        Assert.False(card.IsReadyToMove());

        int placed = 0;
        var trigger = TutorialScene.PlaceTrigger.GetComponent<CardPlaceTrigger>();
        trigger.OnPlaceEvent.AddListener(() => placed++);
        Time.timeScale = 1;
        // A trigger entered while the card is not held places nothing, and one entered while held
        // but paused places nothing either.
        trigger.SendMessage("OnTriggerEnter", card.GetComponent<BoxCollider>());
        card.HandleClick();
        Time.timeScale = 0;
        trigger.SendMessage("OnTriggerEnter", card.GetComponent<BoxCollider>());
        Assert.Equal(0, placed);
    }

    [Fact]
    public void GameManagerTogglesFullScreenAndFades()
    {
        // Fullscreen is switched on, and both fades only set animator flags, checked together.
        gm.ToggleFullScreen();
        Assert.True(Screen.fullScreen);
        gm.DoScreenFade();
        gm.DoScreenFadeOutAndIn();
        Assert.True(gm.ScreenFade.ani.GetBool("In") && gm.ScreenFade.ani.GetBool("FadeOutAndIn"));
    }
}
