using System.Collections;
using UnityEngine;

public class TreeScript : MonoBehaviour
{
    public bool scored = false;
    public void MoveTree(float shiftAmount)
    {
        // Earlier moves are not stopped, so overlapping calls all write the position each frame.
        StartCoroutine(SmoothMove(shiftAmount));
    }

    private IEnumerator SmoothMove(float shiftAmount)
    {
        Vector3 startPos = transform.position;
        // For example, shiftAmount 0.5 moves 10 units left, and a negative amount moves right.
        Vector3 endPos = startPos + new Vector3(-shiftAmount * 20, 0, 0); // X decreases by shiftAmount * 20, Y and Z stay the same

        float duration = 1f; // Adjust the duration as needed
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            transform.position = Vector3.Lerp(startPos, endPos, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Ensure the final position is exactly endPos
        transform.position = endPos;
    }

}
