/*
 * Builds a three-point Bezier path on the object's PathCreator from a start point, a midpoint
 * bowed by the height, and an end point. SetArrow stores the values and rebuilds at once, and in
 * testing mode Start does the same from the test transforms.
 */
using System.Collections.Generic;
using PathCreation;
using UnityEngine;

public class ArrowMovement : MonoBehaviour
{
    public PathCreator pc;
    private List<Vector3> pathList;

    public Transform testStart, testEnd;
    public float testMidPointHeight;
    public bool testing;
    
    private Vector3 startPoint;
    private Vector3 endPoint;
    private float midPointHeight;

    private void Start()
    {
        pc = GetComponent<PathCreator>();
        if (testing)
        {
            SetArrow(testStart.position, testEnd.position, testMidPointHeight);
        }
    }

    public void GeneratePath()
    {
        pathList = new List<Vector3>();

        pathList.Add(startPoint);
        
        // The height is subtracted along z, so the bow points toward negative z; e.g. start
        // (0,0,0), end (4,0,0) and height 2 give midpoint (2,0,-2).
        Vector3 z = new Vector3(0, 0, -midPointHeight);
        Vector3 midPoint = Vector3.Lerp(startPoint, endPoint, 0.5f) + z;

        pathList.Add(midPoint);
        
        pathList.Add(endPoint);
        
        pc.bezierPath = new BezierPath(pathList);
    }
    
    public void SetArrow(Vector3 start, Vector3 end, float height)
    {
        startPoint = start;
        endPoint = end;
        midPointHeight = height;
        
        GeneratePath();
    }

    private void Update()
    {
    }
}
