/*
 * Switches its UI Image between a mostly opaque black and fully transparent black; On and Off rely
 * on Start having cached the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackoutController : MonoBehaviour
{
    private Image image;
    private Color onColor;
    private Color offColor;
    
    private void Start()
    {
        onColor = new Color(0.0f, 0.0f, 0.0f, 0.8862745f);
        offColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        image = GetComponent<Image>();
    }

    public void On()
    {
        image.color = onColor;
    }

    public void Off()
    {
        image.color = offColor;
    }
}
