/*
 * Spawns the splash effect, unrotated, at the position of any collider entering this trigger.
 */
using UnityEngine;

public class ArrowSplash : MonoBehaviour
{
    public GameObject vfxPrefab;
    public GameObject arrowTip;


    private void OnTriggerEnter(Collider other)
    {
        Instantiate(vfxPrefab, other.transform.position, Quaternion.identity);
    }
}
