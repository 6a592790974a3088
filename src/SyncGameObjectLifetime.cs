/*
 * Each frame copies the target's own active flag onto this object.
 */
using UnityEngine;

public class SyncGameObjectLifetime : MonoBehaviour
{
    [SerializeField] 
    private GameObject target;

    private void Update()
    {
        gameObject.SetActive(target.activeSelf);
    }
}
