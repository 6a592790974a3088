/*
 * Covers the time-keeping components: FastForward, TimeScaleController, Timer and FrameRate on one
 * object, and delayevents with DelayTimeEdit for scheduled UnityEvents. EngineHost supplies key
 * presses, inspector button clicks and frame steps.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ClockTests : SceneTest
{
    [Fact]
    public void Job20_FastForwardTimeScaleKeysTimerAndFrameRate()
    {
        var go = Make("Clocks");
        var audio = go.AddComponent<AudioSource>();
        var ff = go.AddComponent<FastForward>();
        ff.Speed = 2;
        ff.textMesh = go.AddComponent<TextMeshProUGUI>();
        go.AddComponent<TimeScaleController>();
        var timer = go.AddComponent<Timer>();
        timer.text = Make("TimerText").AddComponent<TextMeshProUGUI>();
        go.AddComponent<FrameRate>().target = 30;
        go.SetActive(true);
        EngineHost.Step();
        Assert.Equal(30, Application.targetFrameRate);

        ff.GoFastForward();
        // Fast forward at speed 2 doubles time scale and pitch and drops volume to 0.2; calling it
        // again gives 1, 1 and 0.75.
        Assert.Equal((2f, 2f, 0.2f), (Time.timeScale, audio.pitch, audio.volume));
        ff.Begin();
        EngineHost.Run(1.1f);
        // After 1.1 s at double speed both displays read two seconds, one as mm:ss and one as
        // three digits.
        Assert.Equal("00:02", ff.textMesh.text);
        Assert.Equal("002", timer.text.text);
        ff.GoFastForward();
        Assert.Equal((1f, 1f, 0.75f), (Time.timeScale, audio.pitch, audio.volume));

        // Holding F, then R, through EngineHost steps sets the time scale to 2 and back to 1.
        EngineHost.SetKey(KeyCode.F, true);
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(2f, Time.timeScale);
        EngineHost.SetKey(KeyCode.R, true);
        EngineHost.Step();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job21_InspectorButtonsShiftDelaysAndPlayEvents()
    {
        var go = Make("Delays");
        var delay = go.AddComponent<delayevents>();
        int fired = 0;
        delay.events = new UnityEvent();
        delay.events.AddListener(() => fired++);
        delay.playDelay = 1;
        var edit = go.AddComponent<DelayTimeEdit>();
        edit.events = new List<delayevents> { delay };
        edit.timeToAdd = 0.5f;
        go.SetActive(true);

        // PlayEvent on DelayTimeEdit adds timeToAdd to each listed delay, 1 + 0.5 = 1.5 s, so the
        // event has not fired at 1.4 s and has at 1.6 s.
        EngineHost.ClickInspectorField(edit, "PlayEvent");
        Assert.Equal(1.5f, delay.playDelay);
        EngineHost.ClickInspectorField(delay, "PlayEvent");
        EngineHost.Run(1.4f);
        Assert.Equal(0, fired);
        EngineHost.Run(0.2f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void DelayedEventsAreCancelledOnDisableAndSkippedWhileInactive()
    {
        var go = Make("Delays");
        var delay = go.AddComponent<delayevents>();
        int fired = 0;
        delay.events = new UnityEvent();
        delay.events.AddListener(() => fired++);
        delay.onStart = true;
        delay.playDelay = 0.5f;
        go.SetActive(true);
        EngineHost.Step();
        // Turning the object off and on during the delay cancels the pending event and re-enabling
        // does not schedule it again.
        go.SetActive(false);
        go.SetActive(true);
        EngineHost.Run(1);
        Assert.Equal(0, fired);

        go.SetActive(false);
        // doit on an inactive object schedules nothing.
        delay.doit();
        EngineHost.Run(1);
        Assert.Equal(0, fired);
    }
}
