/*
 * Spawns arrow prefabs along a path from one transform's position to another's.
 * StartGeneratingArrows replaces any running loop with a coroutine that waits two seconds, spawns
 * one arrow and repeats until StopGeneratingArrows is called. Awake stores this component in the
 * static instance so other code can reach it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ArrowGenerator : MonoBehaviour
{
    public static ArrowGenerator instance;

    public GameObject arrowPrefab;
    private Coroutine ArrowGeneratorCoroutine;

    private const float ArrowPathHeight = 2f;
    private const float ArrowDelayTime = 2f;

    //TESTING 
    public Transform testStart;
    public Transform testEnd;
    public float testMidPointHeight;

    void Awake()
    {
        instance = this;
    }
    
    // generates a single arrow between the test transforms
    public void TestGenerateArrow()
    {
        GenerateArrow(testStart, testEnd);
    }
    
    private void GenerateArrow(Transform startTransform, Transform endTransform)
    {
        transform.position = startTransform.position;

        GameObject newArrow = Instantiate(arrowPrefab);
        newArrow.GetComponent<Arrow>().Init(startTransform.position, endTransform.position, ArrowPathHeight);
    }

    public void StartGeneratingArrows(Transform _start, Transform _end)
    {
        // Stopping first keeps at most one generating loop per generator, so repeated starts don't
        // stack arrow streams.
        StopGeneratingArrows();
        ArrowGeneratorCoroutine = StartCoroutine(GenerateArrows(_start, _end));
    }

    public void StopGeneratingArrows()
    {
        if (ArrowGeneratorCoroutine != null)
        {
            StopCoroutine(ArrowGeneratorCoroutine);
            ArrowGeneratorCoroutine = null;
        }
    }

    private IEnumerator GenerateArrows(Transform _start, Transform _end)
    {
        while (true)
        {
            // The wait comes before the spawn, so the first arrow appears two seconds after
            // starting.
            yield return new WaitForSeconds(ArrowDelayTime);
            GenerateArrow(_start, _end);
        }
        
    }
}
