/*
 * Sizes and places a square button in proportion to the canvas, first in Start and then each time
 * a 0.3-second countdown runs out. Screens wider than tall scale from a 600-unit reference height.
 * All other screens, square ones included, scale from a 960-unit reference width. The button's x
 * position is the size of the scaled offset, and its y position is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenButtonScaler : MonoBehaviour
{
    [SerializeField] RectTransform fullScreenButtonRect;
    [SerializeField] RectTransform canvasRect;

    float scaleInterval = 0.3f;
    float timer = 0;

    void Start()
    {
        Scale();
    }

    void Update()
    {
        // timer starts at 0, so the first Update also rescales. The countdown runs on scaled time,
        // so Time.timeScale changes how often it fires.
        timer -= Time.deltaTime;
        if(timer < 0) {
            Scale();
            timer = scaleInterval;
        }
    }

    void Scale() {
        if (Screen.width > Screen.height) {
            ScaleLandscape();
        }
        else {
            ScalePortrait();
        }
    }

    void ScalePortrait() {

        float yOffset = -32;

        float buttonWidth = 120;


        float canvasWidth = canvasRect.sizeDelta.x;

        //normalize them all
        float normalizedCanvasWidth = 960;
        // Example: a canvas width of 1920 gives a button of 120/960*1920 = 240 and an offset of
        // -64, so the button is placed at x 64.
        buttonWidth = buttonWidth / normalizedCanvasWidth * canvasWidth;
        yOffset = yOffset / normalizedCanvasWidth * canvasWidth;

        fullScreenButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);

        fullScreenButtonRect.anchoredPosition = new Vector2(Mathf.Abs(yOffset), 0);

    }

    void ScaleLandscape() {
        float yOffset = -16;

        float buttonWidth = 60;


        float canvasHeight = canvasRect.sizeDelta.y;


        //normalize them all
        float normalizedCanvasHeight = 600;
        buttonWidth = buttonWidth / normalizedCanvasHeight * canvasHeight;
        yOffset = yOffset / normalizedCanvasHeight * canvasHeight;

        fullScreenButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);

        fullScreenButtonRect.anchoredPosition = new Vector2(Mathf.Abs(yOffset), 0);

    }
}
