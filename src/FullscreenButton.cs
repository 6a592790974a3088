/*
 * Toggles fullscreen when clicked and, every 0.3 seconds, sets its icon to match the current mode:
 * the normal-screen sprite while fullscreen, the fullscreen sprite otherwise.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class FullscreenButton : MonoBehaviour
{
    private Image image;
    
    [SerializeField]
    private Sprite fullScreenImage;

    [SerializeField]
    private Sprite normalScreenImage;
    
    private float timer;
    private float interval = 0.3f;

    [DllImport("__Internal", EntryPoint="ToggleFullscreen")]
    private static extern void ToggleFullscreen();
    
    private void Start()
    {
        image = GetComponent<Image>();
    }

    public void OnClick()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    private void Update()
    {
        // timer starts at zero, so the first Update already sets the icon, and polling also picks
        // up mode changes not made through this button.
        timer -= Time.deltaTime;

        if (timer < 0)
        {
            SetVisuals();
            timer = interval;
        }
    }

    private void SetVisuals()
    {
        if (Screen.fullScreen)
        {
            image.sprite = normalScreenImage;
        }
        else
        {
            image.sprite = fullScreenImage;
        }
    }
}
