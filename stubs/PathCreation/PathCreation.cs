// Stand-in for PathCreation (Bezier Path Creator): a path that keeps the points it was built through.
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public BezierPath bezierPath;
    }

    public class BezierPath
    {
        private readonly List<Vector3> points;

        public BezierPath(IEnumerable<Vector3> points)
        {
            this.points = new List<Vector3>(points);
        }

        public Vector3 GetPoint(int i) => points[i];
    }
}
