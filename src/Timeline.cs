/*
 * Connects a slider to the VideoController: user drags are forwarded as seek requests, while
 * SetSliderValue moves the slider without notifying, so programmatic updates don't send seeks back
 * into the video.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Timeline : MonoBehaviour
{
    [FormerlySerializedAs("videoControls")]
    public VideoController VideoController;

    public Slider timelineSlider;

    private void Awake()
    {
        timelineSlider.onValueChanged.AddListener(SlideValueInput);
    }
    
    public void SetSliderValue(double _percentageComplete)
    {
        timelineSlider.SetValueWithoutNotify((float)_percentageComplete);
    }

    /// <summary>
    /// jump video to proper time value if it is available.
    /// </summary>
    private void SlideValueInput(float _newValue)
    {
        VideoController.UpdateVideoBySliderValue(_newValue);
    }
}
