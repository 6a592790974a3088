/*
 * Runs its UnityEvent after playDelay seconds, scheduled on Awake, Start, enable or every Update
 * according to its flags, or through doit and ButtonEvent. Disabling cancels every pending run,
 * and playMe skips the event if the component is not active and enabled by then.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

public class delayevents : MonoBehaviour
{

    [InspectorButton("ButtonEvent")]
    public bool PlayEvent;

    public UnityEvent events;
    public float playDelay;

    private void Awake()
    {
        if (onAwake)
        {
            Invoke("playMe", playDelay);
        }
    }

    void ButtonEvent()
    {
        Invoke("playMe", playDelay);
    }

    public bool onStart;
    public bool onEnable;
    public bool onUpdate;
    public bool onAwake;


    // Start is called before the first frame update
    void Start()
    {
       if (onStart)
        {
            Invoke("playMe", playDelay);
        }
    }

    public void doit()
    {
        Invoke("playMe", playDelay);
    }

    void playMe()
    {
        if (this.isActiveAndEnabled)
        {
            events.Invoke();
        }
    }

    private void OnDisable()
    {
        CancelInvoke("playMe");
    }

    public void OnEnable()
    {
        if (onEnable)
        {
            Invoke("playMe", playDelay);
        }
    }
    private void Update()
    {
        if (onUpdate)
        {
            // With onUpdate set, each frame schedules another run, so after the first delay the
            // event fires about once per frame.
            Invoke("playMe", playDelay);
        }
    }
}
