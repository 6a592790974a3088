/*
 * Sets up an arrow's path through its ArrowMovement, reveals its mesh and trails after a short
 * delay, and removes itself once its mesh is gone.
 */
using System.Collections;
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public ArrowMovement move;
    public GameObject arrowMesh;
    public TrailRenderer trailOne;
    public TrailRenderer trailTwo;
    public MeshRenderer mr;

    

    public void Update()
    {
        // Unity's overloaded null check is also true for a destroyed object, so this cleans up the
        // whole arrow then.
        if (arrowMesh == null)
        {
           Destroy(gameObject);  
        }
       
    }


    public void Init(Vector3 start, Vector3 end, float height) 
    {
        move.SetArrow(start, end, height);

        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.15f);
        mr.enabled = true;
        trailOne.emitting = true;
        trailTwo.emitting = true;
        trailOne.autodestruct = true;
        trailTwo.autodestruct = true;
    }
}
