/*
 * Counts the seconds since the component was enabled and shows whole seconds padded to three
 * digits; for example, 7.9 seconds shows "007".
 */
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    float time;
    public TextMeshProUGUI text;

    private void OnEnable()
    {
        time = 0;
    }

    private void Update()
    {
        time += Time.deltaTime;
        text.text = ((int)time).ToString().PadLeft(3, '0');
    }
}
