/*
 * Lays out a playback bar in proportion to the canvas: a fast-forward button, a pause button, a
 * slider and its handle. This runs in Start and again each time a 0.3-second countdown expires. On
 * screens wider than tall, the base sizes scale by canvas height over 600, but the slider width
 * still comes from the canvas width. On other screens, everything scales by canvas width over 960.
 * The slider gets whatever width remains after the offset margins, its own x offset and two button
 * widths.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderScaler : MonoBehaviour
{
    [SerializeField] RectTransform sliderRect;
    [SerializeField] RectTransform handleRect;
    [SerializeField] RectTransform fastForwardButtonRect;
    [SerializeField] RectTransform pauseButtonRect;
    [SerializeField] RectTransform canvasRect;

    float scaleInterval = 0.3f;
    float timer = 0;

    void Start()
    {
        Scale();
    }

    void Update()
    {
        timer -= Time.deltaTime;

        if(timer < 0) {
            Scale();
            timer = scaleInterval;
        }
    }

    void Scale(){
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
        float sliderHeight = 32;
        float handleWidth = 60;



        float canvasWidth = canvasRect.sizeDelta.x;

        //normalize them all
        float normalizedCanvasWidth = 960;
        buttonWidth = buttonWidth / normalizedCanvasWidth * canvasWidth;
        handleWidth = handleWidth / normalizedCanvasWidth * canvasWidth;
        sliderHeight = sliderHeight / normalizedCanvasWidth * canvasWidth;
        // Example at canvas width 960: the values stay at 120, 60, 32 and -32, so the slider width
        // below is 960 - 32 - 64 - 240 = 624.
        yOffset = yOffset / normalizedCanvasWidth * canvasWidth;

        //set sizes of UI elements
        float sliderWidth = canvasWidth - Mathf.Abs(sliderHeight) - Mathf.Abs(yOffset * 2) - buttonWidth * 2;

        fastForwardButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);
        pauseButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);

        fastForwardButtonRect.anchoredPosition = new Vector2(yOffset,0);
        // Pause sits one button width further along than fast-forward: with offset -32 and width
        // 120, fast-forward is at x -32 and pause at -152.
        pauseButtonRect.anchoredPosition = new Vector2(yOffset - buttonWidth, 0);

        handleRect.sizeDelta = new Vector2(handleWidth, handleWidth);

        // Zeroing both vertical offsets makes the handle's height equal the span of its anchors,
        // overriding the height just set through sizeDelta. Only the width keeps handleWidth.
        handleRect.offsetMax = new Vector2(handleRect.offsetMax.x, 0);
        handleRect.offsetMin = new Vector2(handleRect.offsetMin.x, 0);

        sliderRect.sizeDelta = new Vector2(sliderWidth, handleWidth);
        // The scaled sliderHeight is used as the slider's x position. The y position is 30
        // reference units, scaled the same way.
        sliderRect.anchoredPosition = new Vector2(sliderHeight, 30f/ normalizedCanvasWidth * canvasWidth);
    }

    void ScaleLandscape() {
        float yOffset = -16;

        float buttonWidth = 60;
        float sliderHeight = 16;
        float handleWidth = 30;


        // The slider width is still taken from the canvas width, but every size subtracted from it
        // uses the height-based scale.
        float canvasWidth = canvasRect.sizeDelta.x;
        float canvasHeight = canvasRect.sizeDelta.y;

        //normalize them all
        float normalizedCanvasHeight = 600;
        buttonWidth = buttonWidth / normalizedCanvasHeight * canvasHeight;
        handleWidth = handleWidth / normalizedCanvasHeight * canvasHeight;
        sliderHeight = sliderHeight / normalizedCanvasHeight * canvasHeight;
        yOffset = yOffset / normalizedCanvasHeight * canvasHeight;

        //set sizes of UI elements
        float sliderWidth = canvasWidth - Mathf.Abs(sliderHeight) - Mathf.Abs(yOffset * 2) - buttonWidth * 2;

        fastForwardButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);
        pauseButtonRect.sizeDelta = new Vector2(buttonWidth, buttonWidth);

        fastForwardButtonRect.anchoredPosition = new Vector2(yOffset,0);
        pauseButtonRect.anchoredPosition = new Vector2(yOffset - buttonWidth, 0);

        handleRect.sizeDelta = new Vector2(handleWidth, handleWidth);

        handleRect.offsetMax = new Vector2(handleRect.offsetMax.x, 0);
        handleRect.offsetMin = new Vector2(handleRect.offsetMin.x, 0);

        sliderRect.sizeDelta = new Vector2(sliderWidth, handleWidth);
        sliderRect.anchoredPosition = new Vector2(sliderHeight, 15f/ normalizedCanvasHeight * canvasHeight);
    }
}
