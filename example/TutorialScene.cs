/*
 * Builds in code the object graph a saved tutorial scene would hold: game manager, camera rig,
 * board and cards, canvas with video controls and side menu, voice-over, a timeline with section,
 * interactable and signal markers, and the interactable that moves the card to the arsenal.
 * Everything is created under an inactive root and wired through public fields, or through Set's
 * reflection for non-public serialized fields, so no component wakes until Build activates the
 * root at its end. The public static fields hand the pieces Program drives and reports on to the
 * host. Find searches that hierarchy by name, inactive objects included, and is how commands
 * address objects.
 */
using System.Collections.Generic;
using System.Reflection;
using Lean.Common;
using Lean.Touch;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The tutorial scene as a Unity scene file would hold it: every object GameManager and the flow
/// reach, with blank media. Wired under one inactive root, then woken at once.
/// </summary>
public static class TutorialScene
{
    /// <summary>
    /// Assigned at the start of Build; the fields after it are assigned only at its end, so they
    /// stay null until Build returns.
    /// </summary>
    public static GameObject Root;
    public static GameManager GameManager;
    public static VideoController VideoController;
    public static VideoPlayer VideoPlayer;
    public static Slider SeekSlider;
    public static Sidemenu Sidemenu;
    public static TimelineController TimelineController;
    public static PlayableDirector Director;
    public static InteractableController Interactable;
    public static CardAnimator Card;
    public static Collider PlaceTrigger;
    public static AudioSource Vo;
    public static TutorialControls TutorialControls;
    public static RectTransform Canvas;

    public static void Build()
    {
        Root = new GameObject("Tutorial Scene");
        // Kept inactive while components are added, so no Awake or OnEnable runs against fields
        // that are still unset.
        Root.SetActive(false);
        var root = Root.transform;
        // The prefabs' holder stays inactive, so only their copies run.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var gm = Add<GameManager>("GameManager", root);
        gm.gameObject.AddComponent<TimeScaleController>();
        // FrameRate asks for 60 frames per second.
        gm.gameObject.AddComponent<FrameRate>().target = 60;

        // CameraManager moves the target; the camera follows it smoothly.
        var camTarget = Node("Camera Target", root);
        // Camera and both Lean camera components are added before SmoothFollower on the same
        // object.
        var follower = Add<SmoothFollower>("Main Camera", root, typeof(Camera), typeof(LeanDragCamera), typeof(LeanPinchCamera));
        follower.target = camTarget.transform;
        var cam = follower.gameObject;
        var zoom = cam.AddComponent<ZoomController>();
        var dragReset = cam.AddComponent<LeanDragController>();
        var cameraManager = Add<CameraManager>("CameraManager", root);
        // A one-second move with a linear ease.
        cameraManager.Duration = 1;
        cameraManager.Ease = AnimationCurve.Linear(0, 0, 1, 1);
        cameraManager.cameraObject = camTarget;

        // Board: Ira's hand fans two cards in slots "1" and "2"; the arsenal holds the place trigger.
        var board = Node("Board", root).transform;
        var holder = Add<CardHolder>("IraHand", board);
        holder.cardSpacing = 2;
        var handAnimator = holder.gameObject.AddComponent<Animator>();
        var emptySlots = Node("EmptySlots", board).transform;
        var slots = new Transform[2];
        var cards = new CardAnimator[2];
        // Two hand slots named "1" and "2"; each ChildEvent knows the hand, the EmptySlots holder
        // and the CardHolder. Slot "1" holds IraCard, the card the interactable moves; slot "2"
        // holds IraBlock.
        for (int i = 0; i < 2; i++)
        {
            var childEvent = Add<ChildEvent>((i + 1).ToString(), holder.transform);
            childEvent.hasChildTransform = holder.transform;
            childEvent.noChildTransform = emptySlots;
            childEvent.cardholder = holder;
            slots[i] = childEvent.transform;
            cards[i] = MakeCard(i == 0 ? "IraCard" : "IraBlock", slots[i], i == 0 ? "Put me in the arsenal" : "Block 3");
        }
        // The arsenal sits at local (4, 0, 2) on the board; its trigger is a child with a
        // BoxCollider.
        var arsenal = Node("Arsenal", board, new Vector3(4, 0, 2)).transform;
        var place = Add<CardPlaceTrigger>("ArsenalTrigger", arsenal, typeof(BoxCollider));
        var graveyard = Node("Graveyard", board).transform;
        // Rhinar and Bone Basher lie directly on the board, outside any slot.
        var rhinar = MakeCard("Rhinar", board, "Rhinar");
        var boneBasher = MakeCard("BoneBasher", board, "Bone Basher");

        var sc = Add<StateController>("StateController", root);
        // Ira's card has two known places, the first hand slot and the arsenal; Rhinar's list is
        // empty.
        sc.IraCardLocations = new List<LocationDetails>
        {
            new LocationDetails { cardLocation = CardLocation.Hand, transform = slots[0] },
            new LocationDetails { cardLocation = CardLocation.Arsenal, transform = arsenal },
        };
        sc.RhinarCardLocations = new List<LocationDetails>();
        var overview = Node("Overview", root, new Vector3(0, 9, -8)).transform;
        var boardView = Node("BoardView", root, new Vector3(0, 6, -4)).transform;
        // Two camera views: Overview high above the board, BoardView lower and nearer.
        sc.CameraPositions = new List<CameraPosition>
        {
            new CameraPosition { cposition = ECameraPosition.Overview, transform = overview },
            new CameraPosition { cposition = ECameraPosition.Board, transform = boardView },
        };
        sc.onetoTen = Node("OneToTen", sc.transform);
        sc.blackout = Add<BlackoutController>("Blackout", sc.transform, typeof(Image));
        sc.CameraManager = cameraManager;

        // Canvas: one unit a pixel, as the host's screen-space canvas.
        var ui = Add<MultiResolutionCanvasScaler>("Canvas", root, typeof(CanvasScaler)).transform;
        var canvas = (RectTransform)ui;
        // One canvas unit per screen pixel; Program's resize sets this again after changing the
        // screen.
        canvas.sizeDelta = new Vector2(Screen.width, Screen.height);

        var boardUi = Add<Animator>("Board UI", ui).gameObject;
        var energy = Add<EnergyUIController>("Energy", boardUi.transform);
        energy.EnergyOne = Add<Animator>("Energy 1", energy.transform);
        energy.EnergyTwo = Add<Animator>("Energy 2", energy.transform);
        energy.EnergyThree = Add<Animator>("Energy 3", energy.transform);
        var fight = Add<AttackDefenceUIController>("AttackDefence", boardUi.transform);
        fight.attack = Add<Animator>("Attack", fight.transform);
        fight.defence = Add<Animator>("Defence", fight.transform);

        // The board before the tutorial (card in hand), and after the interactable (card in the arsenal).
        StateDetails State(string name, CardLocation location, ECameraPosition view, EnergyStatus power, bool fighting)
        {
            // Builds a StateDetails under the root. The two states made with it differ only in
            // IraCard's location, camera view, energy and whether attack and defence show;
            // IraBlock is part of neither.
            var state = Add<StateDetails>(name, root);
            (state.UIParent, state.UIActive, state.CameraPosition) = (boardUi, true, view);
            (state.Rhinar, state.BoneBasher) = (rhinar, boneBasher);
            state.IrasCards.Add(new CardState { Card = cards[0], Location = location, flippedUp = true });
            state.EnergyStates.Add(new EnergyState { controller = energy, OneStatus = power, TwoStatus = power });
            state.AttackDefenceStates.Add(new AttackDefenceState { controller = fight, active = fighting, attackScore = "3" });
            return state;
        }
        // The prime state becomes the game manager's starting board and is enforced at Sections
        // One and Two; the end state belongs to the interactable and Section Four.
        var primeState = State("Prime State", CardLocation.Hand, ECameraPosition.Overview, EnergyStatus.Off, false);
        var endState = State("Interactable One State", CardLocation.Arsenal, ECameraPosition.Board, EnergyStatus.On, true);

        var voiceOver = Add<VoiceOver>("VO", root, typeof(AudioSource));
        var vo = voiceOver.GetComponent<AudioSource>();
        // These fields are reached through Set; the clips last 8, 4 and 8 seconds.
        Set(voiceOver, "asource", vo);
        Set(voiceOver, "sectionOneTimeline", Clip("Section One VO", 8));
        Set(voiceOver, "sectionTwoTimeline", Clip("Section Two VO", 4));
        Set(voiceOver, "sectionThreeTimeline", Clip("Section Three VO", 8));
        // Section Four has no voice-over clip.

        // Video: VideoPlayer and RawImage inside StandardVideoPanel; 60 s at 30 fps.
        var vc = Add<VideoController>("Video", ui);
        vc.StandardVideoPanel = Node("Video Panel", vc.transform);
        var vp = vc.vp_standard = Add<VideoPlayer>("Video Player", vc.StandardVideoPanel.transform, typeof(RawImage));
        (vp.frameCount, vp.frameRate) = (1800, 30);
        vc.dummyVideoImageAnimator = Add<Animator>("Video Fade Image", ui);
        var videoUi = Node("Video UI", ui);
        // The Slider is added to the seek bar's own object; Program's seek command writes its
        // value.
        var seek = vc.timeline = Add<Timeline>("Seek Bar", videoUi.transform);
        (seek.VideoController, seek.timelineSlider) = (vc, seek.gameObject.AddComponent<Slider>());
        var pauseVideo = vc.pause_video = Add<PausePlay_Video>("PausePlay", videoUi.transform);
        pauseVideo.vc = vc;
        // Pause and play buttons both call the same toggle.
        pauseVideo.Pause_Button = Button("Pause_Video", pauseVideo.transform, pauseVideo.TogglePause);
        pauseVideo.Play_Button = Button("Play_Video", pauseVideo.transform, pauseVideo.TogglePause);
        var skip = Add<Skip_Video>("Skip", videoUi.transform);
        skip.vc = vc;
        skip.gameObject.AddComponent<Button>().onClick.AddListener(skip.SkipVideoButton);
        var sliderScaler = videoUi.AddComponent<SliderScaler>();
        // SliderScaler gets the seek bar, its handle, the skip and pause buttons and the canvas as
        // rectangles.
        Set(sliderScaler, "sliderRect", seek.transform);
        Set(sliderScaler, "handleRect", Add<Image>("Handle", seek.transform).transform);
        Set(sliderScaler, "fastForwardButtonRect", skip.transform);
        Set(sliderScaler, "pauseButtonRect", pauseVideo.transform);
        Set(sliderScaler, "canvasRect", canvas);
        // Hiding and showing toggles the whole Video UI object at once.
        vc.HideAllVideoUI = Event(() => videoUi.SetActive(false));
        vc.ShowAllVideoUI = Event(() => videoUi.SetActive(true));
        // The Launch Tutorial button starts the first timeline section through the game manager.
        Set(vc, "launchTutorialButton", Button("Launch Tutorial", ui, gm.StartFirstTimelineSection));

        // The tutorial's play/pause bar, with fast-forward and clocks.
        var pauseTutorial = Add<PausePlay_Tutorial>("PlayPauseUI", ui);
        var bar = pauseTutorial.transform;
        // Pause passes true and play false; play starts hidden so only pause shows at first.
        pauseTutorial.pause = Button("Pause_Tutorial", bar, () => pauseTutorial.TogglePause(true));
        pauseTutorial.play = Button("Play_Tutorial", bar, () => pauseTutorial.TogglePause(false));
        pauseTutorial.play.SetActive(false);
        pauseTutorial.audioSource = vo;
        pauseTutorial.pauseOverlay = Node("Pause Overlay", ui);
        pauseTutorial.pauseOverlay.SetActive(false);
        // Fast-forward sets the pitch and volume of the voice-over on its own object.
        var fastForward = voiceOver.gameObject.AddComponent<FastForward>();
        // Fast-forward runs at speed 2 and shows its text on a Clock child of its own button.
        var fastForwardButton = Button("FastForward", bar, fastForward.GoFastForward).transform;
        (fastForward.Speed, fastForward.textMesh) = (2, Add<TextMeshProUGUI>("Clock", fastForwardButton));
        var timer = Add<Timer>("Timer", bar);
        timer.text = timer.gameObject.AddComponent<TextMeshProUGUI>();

        var menu = Add<Sidemenu>("Sidemenu", ui);
        menu.MenuAnimator = menu.gameObject.AddComponent<Animator>();
        menu.VideoSectionListParent = Node("Video Sections", menu.transform);
        menu.PlayableSectionListParent = Node("Tutorial Sections", menu.transform);
        menu.VideoSectionButtons = new List<VideoSectionButton>();
        menu.PlayableSectionButtons = new List<PlayableSectionButton>();
        // Both templates sit under the inactive prefab holder, each built with a button, a label
        // and a highlight.
        menu.VideoSectionButtonPrefab = SectionButtonPrefab<VideoSectionButton>(prefabs.transform);
        menu.PlayableSectionButtonPrefab = SectionButtonPrefab<PlayableSectionButton>(prefabs.transform);
        menu.SideMenuToggle = Add<Sidemenu_Toggle>("Menu", ui);
        menu.SideMenuToggle.ani = menu.SideMenuToggle.gameObject.AddComponent<Animator>();
        // The Menu toggle's button opens or closes the side menu.
        menu.SideMenuToggle.gameObject.AddComponent<Button>().onClick.AddListener(menu.ToggleMenuVisible);

        var fullscreen = Add<FullscreenButton>("Fullscreen", ui, typeof(Image));
        fullscreen.gameObject.AddComponent<Button>().onClick.AddListener(fullscreen.OnClick);
        // The two sprites carry only names; they have no texture.
        Set(fullscreen, "fullScreenImage", new Sprite { name = "enter fullscreen" });
        Set(fullscreen, "normalScreenImage", new Sprite { name = "leave fullscreen" });
        var fullscreenScaler = fullscreen.gameObject.AddComponent<FullScreenButtonScaler>();
        Set(fullscreenScaler, "fullScreenButtonRect", fullscreen.transform);
        Set(fullscreenScaler, "canvasRect", canvas);

        var fade = Add<ScreenFade>("Screen Fade", ui);
        fade.ani = fade.gameObject.AddComponent<Animator>();

        var controls = Add<TutorialControls>("Tutorial Controls", ui);
        controls.tooltipAnimator = Add<Animator>("Tooltip", controls.transform);
        controls.tooltipPanel = controls.tooltipAnimator.gameObject;
        controls.tooltipText = Add<TextMeshProUGUI>("Tooltip Text", controls.tooltipPanel.transform);
        controls.CardAnimator = Add<Animator>("Card Preview", controls.transform);
        controls.cardPanel = controls.CardAnimator.gameObject;
        controls.CardImage = controls.cardPanel.AddComponent<Image>();
        // The tooltip shadow is given the tooltip panel as the object it follows.
        Set(Add<SyncGameObjectLifetime>("Tooltip Shadow", ui), "target", controls.tooltipPanel);

        var panelEnd = Node("PanelEndUI", ui);
        var store = Add<GameOverButton>("Find A Store", panelEnd.transform);
        store.gameObject.AddComponent<Button>().onClick.AddListener(store.OnClick);
        // The end panel starts hidden and is shown only by the last timeline signal.
        panelEnd.SetActive(false);

        // On a portrait screen the map recentres and zooms out.
        var screenCheck = Add<screenSize>("Screen Size", ui);
        // The mobile event resets the drag controller and then sets the zoom to 60; the desktop
        // event has no listeners.
        screenCheck.mobileEvent = Event(dragReset.Reset, () => zoom.SetZoom(60));
        screenCheck.desktopEvent = Event();

        Add<ArrowGenerator>("ArrowGenerator", root).arrowPrefab = ArrowPrefab(prefabs.transform);

        // Timeline: sections at 0, 10, 16 and 26 s; Section Two's interactable runs from 14 s to its End
        // marker at 16 s, where Section Three starts.
        var asset = ScriptableObject.CreateInstance<TimelineAsset>();
        // The marker track holds every section, interactable and signal marker below.
        asset.CreateMarkerTrack();
        eSection[] sections = { eSection.SectionOne, eSection.SectionTwo, eSection.SectionThree, eSection.SectionFour };
        double[] sectionTimes = { 0, 10, 16, 26 };
        for (int i = 0; i < sections.Length; i++)
        {
            // Section markers at 0, 10, 16 and 26 s, in the order of sections.
            asset.markerTrack.CreateMarker<SectionMarker>(sectionTimes[i]).section = sections[i];
        }
        // One signal per stage, picked by the stage's integer value; signals[0] later launches the
        // interactable and signals[1] enforces its end state.
        var signals = new[] { ScriptableObject.CreateInstance<SignalAsset>(), ScriptableObject.CreateInstance<SignalAsset>() };
        foreach (var stage in new[] { eSectionStage.Start, eSectionStage.End })
        {
            // Start at 14 s and End at 16 s, where Section Three's marker also sits.
            var marker = asset.markerTrack.CreateMarker<InteractableMarker>(stage == eSectionStage.Start ? 14 : 16);
            (marker.section, marker.stage) = (eInteractableSection.InteractableOne, stage);
            marker.asset = signals[(int)stage];
        }
        var tc = Add<TimelineController>("Timeline", root);
        var director = tc.gameObject.AddComponent<PlayableDirector>();
        director.playableAsset = asset;
        var receiver = tc.gameObject.AddComponent<SignalReceiver>();
        tc.gameObject.AddComponent<ScrollPauser>();
        tc.PlayPauseUI = pauseTutorial.gameObject;
        tc.OnTimelineFirstLaunch = Event(fastForward.Begin);
        // A nested director per part; VoiceOver is silent in the one named "Interactable...".
        var control = asset.CreateTrack<ControlTrack>(null, "Control");
        string[] nested =
        {
            "Section One Director", "Section Two Director", "Interactable One", "Section Three Director", "Section Four Director",
        };
        // Six bounds for five clips; the last clip, Section Four, runs from 26 to 36 s, for
        // example, and 36 s is also when the end panel signal fires.
        double[] starts = { 0, 10, 14, 16, 26, 36 };
        for (int i = 0; i < nested.Length; i++)
        {
            var clip = control.CreateClip<ControlPlayableAsset>();
            (clip.start, clip.duration) = (starts[i], starts[i + 1] - starts[i]);
            ((ControlPlayableAsset)clip.asset).sourceGameObject.exposedName = nested[i];
            // Each nested director is a child of the timeline object and is bound under the same
            // name the clip exposes, so the names in nested must stay unique.
            director.SetReferenceValue(nested[i], Add<PlayableDirector>(nested[i], tc.transform).gameObject);
        }

        // The card is movable only during the interactable; placing it cleans up and resumes at End.
        var interactable = Add<InteractableController>("Interactable Controller", root);
        interactable.InteractableSection = eInteractableSection.InteractableOne;
        // Launching makes IraCard movable; cleanup makes it fixed again.
        interactable.events = new InteractableSectionEvents
        {
            InteractableSection = eInteractableSection.InteractableOne,
            LaunchEvent = Event(() => cards[0].CardMoveable(true)),
            CleanupEvent = Event(() => cards[0].CardMoveable(false)),
        };
        // The card moves from the first hand slot to the arsenal trigger, and the board then takes
        // the end state.
        Set(interactable, "CardStart", slots[0]);
        Set(interactable, "CardEnd", place.transform);
        Set(interactable, "State", endState);
        // Cleanup runs before the timeline is told the section ended, so the card is fixed before
        // playback resumes.
        place.OnPlaceEvent = Event(interactable.CleanupInteractableSection,
            () => tc.InteractableSectionEnd(eInteractableSection.InteractableOne));
        receiver.AddReaction(signals[0], Event(interactable.LaunchInteractableSection));
        // InteractableSectionEnd resumes at the End marker, so its signal forces the board into the
        // state after the section (card in the arsenal), however the timeline got there.
        receiver.AddReaction(signals[1], Event(interactable.EnforceState));
        // Adds a fresh signal asset, an emitter for it at that time on the marker track, and the
        // receiver's reaction to it.
        void Signal(double time, UnityEvent reaction)
        {
            var signal = ScriptableObject.CreateInstance<SignalAsset>();
            asset.markerTrack.CreateMarker<SignalEmitter>(time).asset = signal;
            receiver.AddReaction(signal, reaction);
        }
        // Sections One and Two start from the prime board (card in hand), Section Four from the board
        // after the interactable, however the timeline got there; Section Three has the End signal.
        foreach (var (i, name, state) in new[] { (0, "One", primeState), (1, "Two", primeState), (3, "Four", endState) })
        {
            // i indexes both sections and sectionTimes: i = 3 gives SectionFour, a signal at 26 s
            // and the end state.
            var switcher = Add<PlayableStateSwitcher>($"Section {name} State", root);
            (switcher.section, switcher.State) = (sections[i], state);
            Signal(sectionTimes[i], Event(switcher.EnforceState));
        }
        // Where the last section ends, the end panel shows its store link.
        Signal(starts[starts.Length - 1], Event(() => panelEnd.SetActive(true)));

        string[] videoSections = { "Intro", "Heroes", "Combat" };
        for (int i = 0; i < videoSections.Length; i++)
        {
            // Video sections at 0, 20 and 40 s, all within the 60-second video.
            gm.VideoSections.Add(new VideoSection { SectionName = videoSections[i], TimeStamp = 20 * i });
        }
        string[] tutorialSections = { "Tutorial One", "Tutorial Two", "Tutorial Three", "Tutorial Four" };
        for (int i = 0; i < tutorialSections.Length; i++)
        {
            // These names become the playable menu labels, so "click Tutorial Two" in Program
            // reaches the button for SectionTwo.
            gm.PlayableTutorialSections.Add(new PlayableTutorialSection { Name = tutorialSections[i], Section = sections[i] });
        }
        gm.LeanDragCamera = cam.GetComponent<LeanDragCamera>();
        (gm.PinchZoom, gm.TimelineController, gm.VideoController) = (cam, tc, vc);
        (gm.Sidemenu, gm.PrimeStateDetails, gm.PanelEndUI, gm.ScreenFade, gm.vo) = (menu, primeState, panelEnd, fade, vo);
        (gm.GraveyardTransform, gm.IraHandAni) = (graveyard, handAnimator);

        // PlayPauseUI starts active so that PausePlay_Tutorial.Start runs in the first frame; these
        // start-up events hide it after that, while the video plays.
        var startUp = Add<delayevents>("Start-up", root);
        // The events run in order: open the intro video, put the game manager in its video state,
        // then hide the tutorial's play/pause bar.
        startUp.onStart = true;
        startUp.events = Event(() => vc.Open("intro.mp4"), gm.SetInitialStateToVideo, () => tc.SetPlayPauseUIActive(false));

        (GameManager, VideoController, VideoPlayer, SeekSlider, Sidemenu) = (gm, vc, vp, seek.timelineSlider, menu);
        (TimelineController, Director, Interactable, Card) = (tc, director, interactable, cards[0]);
        // The BoxCollider added with the arsenal trigger.
        PlaceTrigger = place.GetComponent<Collider>();
        (Vo, TutorialControls, Canvas) = (vo, controls, canvas);
        // Wakes every component under the root together, now that every reference is set.
        Root.SetActive(true);
    }

    /// <summary>The first object of that name in the scene, active or not; null if none.</summary>
    public static GameObject Find(string name, Transform from = null)
    {
        // Depth-first from the root's children, so the root itself never matches and, where names
        // repeat, the first in child order at the shallowest path explored first wins.
        from = from ?? Root.transform;
        for (int i = 0; i < from.childCount; i++)
        {
            var child = from.GetChild(i);
            var found = child.name == name ? child.gameObject : Find(name, child);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>Sets a field at any access level, as a scene file sets serialized fields.</summary>
    public static void Set(object target, string field, object value)
    {
        // Walks up the base types because a private field declared in a base class is not returned
        // by GetField on the derived type; if no type declares it, throws MissingFieldException.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) continue;
            info.SetValue(target, value);
            return;
        }
        throw new System.MissingFieldException(target.GetType().Name, field);
    }

    private static GameObject Node(string name, Transform parent, Vector3 position = default)
    {
        // A plain Transform, unlike Add, placed at the given local position.
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>A new object (RectTransform, harmless off the canvas) with the given components, then a T.</summary>
    private static T Add<T>(string name, Transform parent, params System.Type[] components) where T : Component
    {
        // Components are added after parenting, so under an inactive parent their Awake waits
        // until the hierarchy is activated; the extra types go on before T.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        foreach (var type in components) go.AddComponent(type);
        return go.AddComponent<T>();
    }

    private static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        // The listener is added in code, not saved with the button.
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    /// <summary>Listeners stand in for a scene's persistent calls.</summary>
    private static UnityEvent Event(params UnityAction[] calls)
    {
        // Listeners run in the order given.
        var e = new UnityEvent();
        foreach (var call in calls) e.AddListener(call);
        return e;
    }

    /// <summary>
    /// Mono at 1000 samples per second, so the sample count equals the length in milliseconds: 8
    /// seconds gives 8000 samples.
    /// </summary>
    private static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 1000, 1, 1000, false);

    private static CardAnimator MakeCard(string name, Transform parent, string tooltip)
    {
        // Every card starts face up, already spawned, moving in half a second with a linear ease,
        // its glow hidden and a one-second flip clip.
        var card = Add<CardAnimator>(name, parent, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(LeanSelectable));
        (card.isFacingUp, card.startSpawned, card.movementDuration) = (true, true, 0.5f);
        card.GetComponent<AudioSource>().clip = Clip("Card Flip", 1);
        card.Ease = AnimationCurve.Linear(0, 0, 1, 1);
        card.MoveableGlow = Node(name + " Glow", card.transform);
        card.MoveableGlow.SetActive(false);
        Node("Orientation", card.transform);
        // The tooltip text sits on a HoverableElement child of the card.
        var tip = Add<HoverableElement>(name + " Tooltip", card.transform);
        (tip.isTooltip, tip.hoverTooltip) = (true, tooltip);
        return card;
    }

    /// <summary>A side-menu button: Button, label, and a highlight that starts off.</summary>
    private static GameObject SectionButtonPrefab<T>(Transform prefabs) where T : Component
    {
        // The label and the highlight are siblings under the button, which is how Program's Status
        // finds the highlight from the label.
        var button = Add<T>(typeof(T).Name, prefabs);
        Set(button, "button", button.gameObject.AddComponent<Button>());
        Set(button, "sectionText", Add<TextMeshProUGUI>("Label", button.transform));
        var highlight = Node("Highlight", button.transform);
        highlight.SetActive(false);
        Set(button, "highlight", highlight);
        return button.gameObject;
    }

    /// <summary>An arrow whose mesh lives 3 s once its trails are on; renderer and trails start off.</summary>
    private static GameObject ArrowPrefab(Transform prefabs)
    {
        var arrow = Add<Arrow>("Arrow", prefabs);
        arrow.move = arrow.gameObject.AddComponent<ArrowMovement>();
        arrow.move.pc = arrow.gameObject.AddComponent<PathCreator>();
        arrow.mr = Add<MeshRenderer>("Arrow Mesh", arrow.transform);
        // The mesh renderer starts disabled; both trails start with emitting off and a
        // three-second lifetime.
        arrow.mr.enabled = false;
        arrow.arrowMesh = arrow.mr.gameObject;
        arrow.trailOne = arrow.arrowMesh.AddComponent<TrailRenderer>();
        arrow.trailTwo = Add<TrailRenderer>("Arrow Tip", arrow.mr.transform);
        foreach (var trail in new[] { arrow.trailOne, arrow.trailTwo })
        {
            (trail.emitting, trail.time) = (false, 3);
        }
        var splash = arrow.trailTwo.gameObject.AddComponent<ArrowSplash>();
        (splash.arrowTip, splash.vfxPrefab) = (splash.gameObject, Node("Splash", prefabs));
        return arrow.gameObject;
    }
}
