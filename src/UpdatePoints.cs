/*
 * A component whose Start and Update callbacks are empty, so it does no work.
 */
using UnityEngine;

public class UpdatePoints : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
