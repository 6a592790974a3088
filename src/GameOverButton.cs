/*
 * Opens a fixed web page when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverButton : MonoBehaviour
{
    public void OnClick()
    {
        Application.OpenURL("https://store-locator.example/en/locator/");
    }
}
