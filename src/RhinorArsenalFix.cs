/*
 * Whenever the child count changes, repositions this object: if the first child's first child sits
 * at local y -100 or lower it uses the off position, otherwise the centre position.
 */
using UnityEngine;

public class RhinorArsenalFix : MonoBehaviour
{
    Vector3 posOff = new Vector3(0.8f,-154, 0);
    Vector3 posCentre = new Vector3(0.8f, -302.3f, 0);

    int curChild;

    private void Update()
    {
        if (transform.childCount != curChild)
        {
            FixPos();
        }
    }

    void FixPos()
    {
        curChild = transform.childCount;

        if(curChild == 0)
        {
            return;
        }

        if(transform.GetChild(0).GetChild(0).localPosition.y <= -100)
        {
            transform.localPosition = posOff;
        }
        else
        {
            transform.localPosition = posCentre;
        }
    }
}
