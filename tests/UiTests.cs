/*
 * Exercises the demo's UI, weapon, teleport and lifetime components in xUnit tests that build
 * Unity objects by hand, wire their fields directly or through Set, then advance the engine with
 * EngineHost.Step for one frame or EngineHost.Run for a span of seconds before asserting. Results
 * are read back from Animator bools, TextMeshPro text, RectTransform sizes and child counts. Each
 * test builds its own objects, and where a test activates objects, their fields are wired before
 * SetActive(true).
 */
using ambiens.demo.astronaut;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    [Fact]
    public void Job16_IndicatorsAndTexts()
    {
        var go = Make("Indicators");
        var energy = go.AddComponent<EnergyUIController>();
        energy.EnergyThree = go.AddComponent<Animator>();
        // EnergyOne gets an animator whose object is then destroyed and a frame stepped, so the
        // SetState call below runs against a destroyed reference and must not throw.
        var destroyed = energy.EnergyOne = Make("Energy 1").AddComponent<Animator>();
        Object.Destroy(destroyed.gameObject);
        EngineHost.Step();
        var attackObject = Make("Attack");
        var attackText = attackObject.AddComponent<TextController>();
        attackText.text = attackObject.AddComponent<TextMeshProUGUI>();
        var attackDefence = go.AddComponent<AttackDefenceUIController>();
        attackDefence.attack = attackObject.AddComponent<Animator>();
        attackDefence.defence = Make("Defence").AddComponent<Animator>();
        var debug = Make("Debug");
        debug.AddComponent<TextMeshProUGUI>();
        debug.AddComponent<DebugText>();
        debug.SetActive(true);

        // Only ThreeStatus is set: EnergyThree must end with force_used while the destroyed
        // EnergyOne handle still reads force_on as false.
        energy.SetState(new EnergyState { ThreeStatus = EnergyStatus.Used });
        Assert.True(energy.EnergyThree.GetBool("force_used"));
        Assert.False(destroyed.GetBool("force_on"));
        // Scores are strings; "6" must reach the TextMeshPro held by the TextController on the
        // attack object, and active = true must drive the defence animator to force_on.
        attackDefence.SetState(new AttackDefenceState { active = true, attackScore = "6", defenceScore = "3" });
        Assert.Equal("6", attackText.text.text);
        Assert.True(attackDefence.defence.GetBool("force_on"));
        // A default state, with active false, switches the attack animator to force_off.
        attackDefence.SetState(new AttackDefenceState());
        Assert.True(attackDefence.attack.GetBool("force_off"));
        // The static instance has to be the DebugText on the Debug object for its TextMeshPro to
        // receive the text.
        DebugText.instance.UpdateText("hello");
        Assert.Equal("hello", debug.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void Job17_HoverPreviewsOnlyWhileAllowed()
    {
        var controlsObject = Make("Controls");
        var controls = controlsObject.AddComponent<TutorialControls>();
        controls.CardAnimator = controlsObject.AddComponent<Animator>();
        controls.CardImage = controlsObject.AddComponent<Image>();
        controls.tooltipAnimator = Make("Tooltip").AddComponent<Animator>();
        controls.tooltipText = controls.tooltipAnimator.gameObject.AddComponent<TextMeshProUGUI>();
        var hover = Make("Card").AddComponent<HoverableElement>();
        hover.isCard = hover.isTooltip = true;
        hover.hoverCardSprite = new Sprite();
        hover.hoverTooltip = "Go again";
        hover.tweenTarget = new GameObject("Face", typeof(RectTransform)).GetComponent<RectTransform>();
        controlsObject.SetActive(true);
        hover.gameObject.SetActive(true);

        // Before SetHoverablesAllowed(true), a pointer enter must not show the card preview.
        hover.SendMessage("OnPointerEnter", null);
        Assert.False(controls.CardAnimator.GetBool("Show"));
        controls.SetHoverablesAllowed(true);
        // Once hovering is allowed, the same event shows both the card and the tooltip, and copies
        // the sprite and the tooltip string into TutorialControls.
        hover.SendMessage("OnPointerEnter", null);
        Assert.Equal((true, true), (controls.CardAnimator.GetBool("Show"), controls.tooltipAnimator.GetBool("Show")));
        Assert.Same(hover.hoverCardSprite, controls.CardImage.sprite);
        Assert.Equal("Go again", controls.tooltipText.text);
        // After 0.6 s the tween on tweenTarget has settled at 1.1 times unit scale.
        EngineHost.Run(0.6f);
        Assert.Equal(Vector3.one * 1.1f, hover.tweenTarget.localScale);
        // Leaving the element hides the card and the tooltip again.
        hover.SendMessage("OnPointerExit", null);
        Assert.Equal((false, false), (controls.CardAnimator.GetBool("Show"), controls.tooltipAnimator.GetBool("Show")));
    }

    [Fact]
    public void Job19_ScalersScreenSizeFullscreenAndFade()
    {
        // A 1920 by 1080 canvas is the size the scalers measure against; their private fields are
        // set through Set before the UI object is activated.
        var canvas = new GameObject("Canvas", typeof(RectTransform)).GetComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(1920, 1080);
        var rect = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
        var ui = Make("UI");
        var buttonScaler = ui.AddComponent<FullScreenButtonScaler>();
        Set(buttonScaler, "fullScreenButtonRect", rect);
        Set(buttonScaler, "canvasRect", canvas);
        var sliderScaler = ui.AddComponent<SliderScaler>();
        var slider = new GameObject("Slider", typeof(RectTransform)).GetComponent<RectTransform>();
        foreach (var f in new[] { "handleRect", "fastForwardButtonRect", "pauseButtonRect" })
        {
            Set(sliderScaler, f, new GameObject(f, typeof(RectTransform)).GetComponent<RectTransform>());
        }
        Set(sliderScaler, "sliderRect", slider);
        Set(sliderScaler, "canvasRect", canvas);
        var canvasScaler = ui.AddComponent<CanvasScaler>();
        ui.AddComponent<MultiResolutionCanvasScaler>();
        ui.AddComponent<Image>();
        ui.AddComponent<FullscreenButton>();
        var size = ui.AddComponent<screenSize>();
        string seen = null;
        size.mobileEvent = new UnityEvent();
        size.mobileEvent.AddListener(() => seen = "mobile");
        size.desktopEvent = new UnityEvent();
        size.desktopEvent.AddListener(() => seen = "desktop");
        var fade = ui.AddComponent<ScreenFade>();
        fade.ani = ui.AddComponent<Animator>();
        ui.SetActive(true);
        // One frame lets the scalers apply their layout before the checks.
        EngineHost.Step();

        // Expected landscape layout: a 108 by 108 button placed 28.8 in from the left, compared to
        // three decimals.
        Assert.Equal(new Vector2(108, 108), rect.sizeDelta);
        Assert.Equal(28.8f, rect.anchoredPosition.x, 3);
        // Expected slider width is 1920 - 28.8 - 57.6 - 216 = 1617.6, compared to two decimals.
        Assert.Equal(1920 - 28.8f - 57.6f - 216, slider.sizeDelta.x, 2);
        // For the 1920 by 1080 screen, Check must raise desktopEvent.
        size.Check();
        Assert.Equal("desktop", seen);

        // Clicking fullscreen, then switching both the screen and the canvas to portrait 1080 by
        // 1920 and running 0.4 s, must leave fullscreen on, the canvas scaler matching height (1),
        // and the button grown to 135.
        ui.GetComponent<FullscreenButton>().OnClick();
        EngineHost.SetScreenSize(1080, 1920);
        canvas.sizeDelta = new Vector2(1080, 1920);
        EngineHost.Run(0.4f);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1, canvasScaler.matchWidthOrHeight);
        Assert.Equal(new Vector2(135, 135), rect.sizeDelta);
        // In portrait, Check raises mobileEvent instead.
        size.Check();
        Assert.Equal("mobile", seen);

        fade.FadeOutAndIn();
        Assert.True(fade.ani.GetBool("FadeOutAndIn"));
        // With timer set to 1, FadeIn must leave the In bool false.
        fade.timer = 1;
        fade.FadeIn();
        Assert.False(fade.ani.GetBool("In"));
    }

    [Fact]
    public void Job23_WeaponFiresPooledProjectilesThatHitAliensAndTeleports()
    {
        var prefabs = Make("Prefabs");
        var projectilePrefab = new GameObject("Projectile");
        projectilePrefab.AddComponent<Projectile>();
        projectilePrefab.transform.SetParent(prefabs.transform);
        var weapon = new GameObject("Weapon").AddComponent<Weapon>();
        weapon.projectilePrefab = projectilePrefab;
        weapon.transform.position = new Vector3(1, 0, 0);
        // One frame before the first shot lets the weapon initialise.
        EngineHost.Step();

        // An accepted Fire lowers the weapon's child count by one, here to 9; the immediate second
        // Fire is refused, so the count stays at 9.
        weapon.Fire();
        Assert.Equal(9, weapon.transform.childCount);
        weapon.Fire();
        Assert.Equal(9, weapon.transform.childCount);
        // After 0.5 s the shot has moved from the weapon's (1, 0, 0) to (1, 0, 5), which is 5
        // units along z.
        EngineHost.Run(0.5f);
        var shot = Object.FindAnyObjectByType<Projectile>();
        Assert.Equal(new Vector3(1, 0, 5), shot.transform.position);
        // At 0.6 s after the first accepted shot, the next Fire is accepted and takes another
        // child, leaving 8.
        EngineHost.Run(0.1f);
        weapon.Fire();
        Assert.Equal(8, weapon.transform.childCount);

        var alien = new GameObject("Alien").AddComponent<Alien>();
        alien.gameObject.AddComponent<BoxCollider>();
        // A single hit leaves the alien at 2 HP and deactivates the projectile.
        shot.SendMessage("OnCollisionEnter", new Collision(alien.GetComponent<BoxCollider>()));
        Assert.Equal(2, alien.HP);
        Assert.False(shot.gameObject.activeSelf);

        var teleport = new GameObject("Teleport").AddComponent<Teleport>();
        teleport.OtherSide = new GameObject("Other").transform;
        teleport.OtherSide.position = new Vector3(0, 9, 0);
        var player = new GameObject("Player").AddComponent<Player>();
        player.CurrentGravityForce = 3;
        // Entering the trigger moves the player to OtherSide's y of 9 and resets its gravity force
        // from 3 to 0.
        teleport.OnTriggerEnter(player.gameObject.AddComponent<BoxCollider>());
        Assert.Equal((0f, 9f), (player.CurrentGravityForce, player.transform.position.y));
    }

    [Fact]
    public void WeaponWaitsOutItsCooldown()
    {
        var prefabs = Make("Prefabs");
        new GameObject("Projectile").AddComponent<Projectile>().transform.SetParent(prefabs.transform);
        var weapon = new GameObject("Weapon").AddComponent<Weapon>();
        weapon.projectilePrefab = prefabs.transform.GetChild(0).gameObject;
        // With a 0.5 s cooldown, a Fire 0.3 s after the first is refused (the count stays 9), and
        // one at 0.6 s is accepted (the count drops to 8).
        weapon.cooldown = 0.5f;
        EngineHost.Step();
        weapon.Fire();
        EngineHost.Run(0.3f);
        weapon.Fire();
        Assert.Equal(9, weapon.transform.childCount);
        EngineHost.Run(0.3f);
        weapon.Fire();
        Assert.Equal(8, weapon.transform.childCount);
    }

    [Fact]
    public void Job24_SyncGameObjectLifetimeFollowsTarget()
    {
        var target = new GameObject("Target");
        var follower = Make("Follower").AddComponent<SyncGameObjectLifetime>();
        Set(follower, "target", target);
        follower.gameObject.SetActive(true);
        // Deactivating the target must deactivate the follower within one stepped frame.
        target.SetActive(false);
        EngineHost.Step();
        Assert.False(follower.gameObject.activeSelf);
    }

    [Fact]
    public void SideMenuToggleHidesAfterItsDelay()
    {
        var toggle = Make("Toggle").AddComponent<Sidemenu_Toggle>();
        toggle.ani = toggle.gameObject.AddComponent<Animator>();
        toggle.gameObject.SetActive(true);
        // Hide is still false at 1.4 s and true by 1.6 s, so the toggle's delay falls between the
        // two.
        toggle.ShowToggle();
        EngineHost.Run(1.4f);
        Assert.False(toggle.ani.GetBool("Hide"));
        EngineHost.Run(0.2f);
        Assert.True(toggle.ani.GetBool("Hide"));
    }
}
