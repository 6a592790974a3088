/*
 * Lays out its child cards as a fan. Cards are evenly spaced on x and centred on the holder,
 * rotated from -rotationRange to +rotationRange across the row, and the first and last cards are
 * raised by sideOffset. UpdateCards sets the total width from cardSpacing and the child count,
 * then does the layout 0.25 seconds later through Invoke. ChildEvent calls it when a slot gains or
 * loses children.
 */
using UnityEngine;

public class CardHolder : MonoBehaviour
{
    public float cardSpacing;
    public float targetSpacing;
    public float spacing = 1f;
    public float startSpacing;
    public float rotationRange = 15f;
    public float sideOffset = 20f;

    // Start is called before the first frame update
    void Start()
    {
        UpdateCards();
    }

    public void UpdateCards()
    {
        if (transform.childCount > 0)
        {
            // Total width of the row. For example, cardSpacing 2 with 4 children gives 6.
            spacing = cardSpacing * (transform.childCount - 1);

            Invoke("DelayUpdate",0.25f);
        }
    }

    void DelayUpdate()
    {
        SpaceAndRotate();
    }

    void SpaceAndRotate()
    {
        int childCount = transform.childCount;

        // With a single child this is a float division by zero, which does not throw. The value is
        // used only in the branch for more than one child.
        float spacingInterval = spacing / (childCount - 1);

        if (childCount > 1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject cardObject = transform.GetChild(i).gameObject;

                // Inactive children are skipped but still counted, so active cards keep the places
                // they would have if every child were shown.
                if (cardObject.activeSelf == true)
                {
                    // For example, with spacing 6 and 4 children the interval is 2, and x runs -3,
                    // -1, 1, 3.
                    float xPos = i * spacingInterval - spacing / 2;

                    float yOffset = 0;

                    if (childCount > 1)
                    {
                        if (i == 0)
                        {
                            yOffset = sideOffset;
                        }
                        else if (i == childCount - 1)
                        {
                            yOffset = sideOffset;
                        }
                    }
                    cardObject.transform.localPosition = new Vector3(xPos, yOffset, 0f);
                    // Calculate rotation for each card based on its position


                    float rotZ = Mathf.Lerp(-rotationRange, rotationRange, i / (float)(childCount - 1)); // Remap to range [-rotationRange, rotationRange]
                    cardObject.transform.localRotation = Quaternion.Euler(0f, 0f, rotZ);
                }
            }
        }
        else
        {
            // With no children nothing is laid out.
            if (transform.childCount == 1)
            {
                GameObject cardObject = transform.GetChild(0).gameObject;
                cardObject.transform.localPosition = Vector3.zero;
                cardObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

    }
}
