/*
 * Keeps a static handle to the most recently awakened instance, so other code can set its
 * TextMeshPro label through DebugText.instance.UpdateText.
 */
using TMPro;
using UnityEngine;

public class DebugText : MonoBehaviour
{

    public static DebugText instance;
    TextMeshProUGUI text;
    private void Awake()
    {
        instance = this;
        text = GetComponent<TextMeshProUGUI>();
    }

    public void UpdateText(string text)
    {
        this.text.text = text;
    }
}
