/*
 * Checks CardHolder's fan layout of its child cards and the slot, blackout, arsenal, parenting and
 * board-drop components that cards pass through. Each test wires components on inactive objects
 * from Make, activates them, and advances EngineHost before reading transforms, animator flags and
 * colours.
 */
using UnityEngine;
using Xunit;

public class CardLayoutTests : SceneTest
{
    [Fact]
    public void Job14_CardHolderFansFourCardsAfterAQuarterSecond()
    {
        var holderObject = Make("Holder");
        var holder = holderObject.AddComponent<CardHolder>();
        holder.cardSpacing = 2;
        var cards = new Transform[4];
        for (int i = 0; i < 4; i++) cards[i] = new GameObject("Card" + i).transform;
        foreach (var card in cards) card.SetParent(holderObject.transform);
        holderObject.SetActive(true);

        // The layout has not run by 0.2 s, so cards stay at the origin; by 0.3 s they are fanned.
        EngineHost.Run(0.2f);
        Assert.Equal(Vector3.zero, cards[0].localPosition);

        EngineHost.Run(0.1f);
        // Four cards with spacing 2 are centred, so x = (i - 1.5) * 2 gives -3, -1, 1, 3. The two
        // outer cards are raised by 20, and tilts of -15 and -5 degrees read back as 345 and 355.
        float[] x = { -3, -1, 1, 3 };
        float[] y = { 20, 0, 0, 20 };
        float[] tilt = { 345, 355, 5, 15 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(new Vector3(x[i], y[i], 0), cards[i].localPosition);
            Assert.Equal(tilt[i], cards[i].localEulerAngles.z, 3);
        }
    }
}

public class CardSlotTests : SceneTest
{
    [Fact]
    public void Job14_SlotsParentsArsenalFixBlackoutAndBoardCheck()
    {
        var holder = Make("Hand").AddComponent<CardHolder>();
        var spare = Make("Spare").transform;
        // The slot named "2" goes into the holder when it has a child and under the spare object
        // when it has none.
        var slot = Make("2").AddComponent<ChildEvent>();
        slot.cardholder = holder;
        slot.hasChildTransform = holder.transform;
        slot.noChildTransform = spare;
        new GameObject("First").transform.SetParent(holder.transform);
        var patch = Make("Patch");
        var patchAnimator = patch.AddComponent<Animator>();
        patch.AddComponent<CardBlackoutPatch>();
        var blackout = Make("Blackout");
        var image = blackout.AddComponent<UnityEngine.UI.Image>();
        blackout.AddComponent<BlackoutController>();
        foreach (var o in new Component[] { holder, spare, slot, patchAnimator, image }) o.gameObject.SetActive(true);
        EngineHost.Step();

        // Once a card is parented to the slot, the slot becomes the holder's second child, after
        // "First".
        new GameObject("Card").transform.SetParent(slot.transform);
        Assert.Equal(slot.transform, holder.transform.GetChild(1));
        // Destroy takes effect on the next step, so the test steps before checking that the
        // emptied slot moved to the spare object.
        Object.Destroy(slot.transform.GetChild(0).gameObject);
        EngineHost.Step();
        Assert.Equal(spare, slot.transform.parent);

        // Activation set the patch's "on" flag; deactivating it clears "on" and sets "off".
        Assert.True(patchAnimator.GetBool("on"));
        patch.SetActive(false);
        Assert.Equal((false, true), (patchAnimator.GetBool("on"), patchAnimator.GetBool("off")));
        blackout.GetComponent<BlackoutController>().On();
        Assert.Equal(0.8862745f, image.color.a);

        var arsenal = Make("Arsenal").AddComponent<RhinorArsenalFix>();
        var inner = new GameObject("Inner").transform;
        inner.SetParent(new GameObject("Outer").transform);
        // With the nested child at y -120, one step leaves the arsenal at (0.8, -154, 0).
        inner.localPosition = new Vector3(0, -120, 0);
        inner.parent.SetParent(arsenal.transform);
        arsenal.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal(new Vector3(0.8f, -154, 0), arsenal.transform.localPosition);

        var card = new GameObject("Moved").AddComponent<ParentController>();
        card.HandParent = Make("HandParent").transform;
        card.HandParent.position = new Vector3(5, 0, 0);
        card.transform.position = new Vector3(1, 2, 3);
        // ParentToHand keeps the world position: (1, 2, 3) under a hand at (5, 0, 0) becomes local
        // (-4, 2, 3).
        card.ParentToHand();
        Assert.Equal(new Vector3(-4, 2, 3), card.transform.localPosition);

        var check = new GameObject("Dragged").AddComponent<CheckCardPosition>();
        check.position_deck = Make("Deck").transform;
        check.position_board = new GameObject("Board").transform;
        var cardPos = check.position_board.gameObject.AddComponent<CardPos>();
        cardPos.glowHighlight = Make("Glow");
        check.parent = check.position_deck;
        // No physics runs, so the trigger callback is sent by name with the board's collider;
        // entering lights the board's glow, and OnDrop then parents the card to the board rather
        // than the deck.
        check.SendMessage("OnTriggerEnter2D", check.position_board.gameObject.AddComponent<Collider2D>());
        Assert.True(cardPos.glowHighlight.activeSelf);
        check.OnDrop();
        Assert.Equal(check.position_board, check.transform.parent);
    }

    [Fact]
    public void CardHolderCentresASingleCardUpright()
    {
        var holder = Make("Holder").AddComponent<CardHolder>();
        var card = new GameObject("Card").transform;
        card.SetParent(holder.transform);
        // A lone card starting off centre and tilted 30 degrees is pulled to the centre with no
        // tilt.
        card.localPosition = new Vector3(4, 4, 0);
        card.localRotation = Quaternion.Euler(0, 0, 30);
        holder.gameObject.SetActive(true);
        EngineHost.Run(0.3f);
        Assert.Equal(Vector3.zero, card.localPosition);
        Assert.Equal(0, card.localEulerAngles.z, 3);
    }
}
