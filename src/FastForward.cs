/*
 * Shows the time elapsed since Begin as mm:ss and toggles both the time scale and an attached
 * AudioSource's pitch between normal and Speed. The clock reads Time.time, which follows the time
 * scale, so the display runs faster while fast-forwarding.
 */
using TMPro;
using UnityEngine;

public class FastForward : MonoBehaviour
{
    public TextMeshProUGUI textMesh;
    private float startTime;
    bool canStart;
    [InspectorButton("ButtonEvent")]
    public bool FF;

    public float Speed;

    private AudioSource audioSource;

    void Start()
    {
      audioSource = GetComponent<AudioSource>();
    }

    public void Begin()
    { 
        startTime = Time.time;
        canStart = true;

    }

    void Update()
    {
        if (canStart)
        {
            float elapsedTime = Time.time - startTime;
            string formattedTime = FormatTime(elapsedTime);
            textMesh.text = formattedTime;
        }
    }

    string FormatTime(float timeInSeconds)
    {
        // For example, 125.7 seconds gives 2 minutes and 5 seconds, shown as "02:05". Minutes
        // above 99 show three digits.
        int minutes = Mathf.FloorToInt(timeInSeconds / 60);
        int seconds = Mathf.FloorToInt(timeInSeconds % 60);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    void ButtonEvent()
    {
        GoFastForward();
    }
    public void GoFastForward()
    {
        // Any scale other than 1, including a pause at 0, returns to normal speed and the voice
        // volume from Settings. From normal speed it switches to Speed with volume 0.2.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;

            audioSource.pitch = 1;
            audioSource.volume = Settings.VOICE_VOLUME;
        }
        else
        {
            Time.timeScale = Speed;

            audioSource.pitch = Speed;
            audioSource.volume = 0.2f;
        }
    }
}
