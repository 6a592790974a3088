/*
 * Writes a string into a TextMeshPro text. StateDetails and AttackDefenceUIController use it to
 * set labels.
 */
using TMPro;
using UnityEngine;

public class TextController : MonoBehaviour
{
    public TMP_Text text;
    public void SetText(string _text)
    {
        text.text = _text;
    }
}
