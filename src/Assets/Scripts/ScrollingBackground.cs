using UnityEngine;
using System.Collections;

public class ScrollingBackground : MonoBehaviour
{
    private Material bgMaterial;
    private Vector2 offset;

    void Start()
    {
        bgMaterial = GetComponent<Renderer>().material;
        offset = bgMaterial.mainTextureOffset;
    }
    public void MoveBackground(float scrollStep)
    {
        if (bgMaterial == null)
        {
            Debug.LogError("bgMaterial is null! Make sure the object has a Renderer with a Material.");
            return;
        }

        // Each call scrolls from wherever offset.x stands when its coroutine begins.
        StartCoroutine(SmoothScroll(scrollStep));
    }

    private IEnumerator SmoothScroll(float scrollStep)
    {
        float duration = 1f; // Time to complete the scrolling
        float elapsedTime = 0f;
        float startOffsetX = offset.x;
        // C# % keeps the sign: 250 gives 50, -130 gives -30.
        float endOffsetX = startOffsetX + (scrollStep % 100); // Normalize to avoid large numbers

        while (elapsedTime < duration)
        {
            // Linearly interpolate to the new offset value over time
            offset.x = Mathf.Lerp(startOffsetX, endOffsetX, elapsedTime / duration);
            bgMaterial.mainTextureOffset = offset;
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Ensure the final value is set exactly at the end
        offset.x = endOffsetX;
        bgMaterial.mainTextureOffset = offset;
    }
}
