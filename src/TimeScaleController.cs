/*
 * Each F press adds one to Time.timeScale (1, 2, 3 and so on), and R sets it back to 1.
 */
using UnityEngine;

public class TimeScaleController : MonoBehaviour
{
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.F)) {
            Time.timeScale += 1;
        }

        if(Input.GetKeyDown(KeyCode.R)) {
            Time.timeScale = 1;
        }
    }
}
