using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the canvas scaler to match height in portrait and width in landscape.
/// </summary>
public class MultiResolutionCanvasScaler : MonoBehaviour {

    CanvasScaler canvasScaler;
    /// <summary>
    /// Starts false, so the first landscape frame applies width matching; the first portrait frame
    /// changes nothing until landscape has been seen.
    /// </summary>
    bool curResIsLandscape;

    // Start is called before the first frame update
    void Start()
    {
        canvasScaler = GetComponent<CanvasScaler>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCanvasScaling(Screen.height > Screen.width);
    }

    void UpdateCanvasScaling(bool isPortrait) {
        // Writes only on a change of orientation, not every frame.
        if(isPortrait && curResIsLandscape) {
            canvasScaler.matchWidthOrHeight = 1;
            curResIsLandscape = false;
        }
        else if(!isPortrait && !curResIsLandscape) {
            canvasScaler.matchWidthOrHeight = 0;
            curResIsLandscape = true;
        }
    }
}
