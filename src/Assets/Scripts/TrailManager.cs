using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns segments at the head, pushes them left, and deletes them at deleteThreshold.
/// </summary>
public class TrailManager : MonoBehaviour
{
    public GameObject trailPrefab; // Trail segment prefab
    public Transform trailHead;    // The head of the bird
    public float trailSpeed = 5f;  // Speed of the trail moving left
    public float deleteThreshold = -10f; // Position where trail is deleted
    public float objectsPerSecond = 20f; // 20 objects per second
    private float spawnInterval;

    // List to store trail segments
    private List<GameObject> trailSegments = new List<GameObject>();
    private int sortingOrder = 100; // Start with a high number for sortingOrder

    void Start()
    {
        // Calculate the interval between object spawns
        spawnInterval = 1f / objectsPerSecond;

        // Start coroutine to spawn trail segments
        StartCoroutine(SpawnTrailCoroutine());
    }

    void Update()
    {
        // Move the trail segments to the left
        MoveTrailSegments();
    }

    private IEnumerator SpawnTrailCoroutine()
    {
        while (true)
        {
            // Spawn objects for 1 second
            for (int i = 0; i < objectsPerSecond; i++)
            {
                SpawnTrailSegment();
                yield return new WaitForSeconds(spawnInterval); // Wait before spawning next object
            }

            // Wait for remaining time to maintain a consistent cycle per second
            yield return new WaitForSeconds(1f - (objectsPerSecond * spawnInterval)); // Wait remainder of the second
        }
    }

    private void SpawnTrailSegment()
    {
        // Instantiate the prefab at the bird's head position (current position)
        GameObject trailSegment = Instantiate(trailPrefab, trailHead.position, Quaternion.identity);

        // Get the SpriteRenderer component of the spawned trail segment
        SpriteRenderer spriteRenderer = trailSegment.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            // Set the sorting order of the new segment to be lower than the last one
            spriteRenderer.sortingOrder = sortingOrder;
        }

        // Each new segment draws behind the previous one. Starting at 100 and dropping 20 per
        // second, the order goes negative after about 5 seconds unless the list empties.
        sortingOrder--; // Decrease the sortingOrder for the next segment

        // Add the spawned object to the list of trail segments
        trailSegments.Add(trailSegment);
    }

    private void MoveTrailSegments()
    {
        // Move each trail segment to the left with the specified speed
        for (int i = 0; i < trailSegments.Count; i++)
        {
            trailSegments[i].transform.position += Vector3.left * trailSpeed * Time.deltaTime;
        }

        // Check if the first trail segment has moved past the deleteThreshold
        if (trailSegments.Count > 0 && trailSegments[0].transform.position.x <= deleteThreshold)
        {
            // Destroy the first trail segment and remove it from the list
            Destroy(trailSegments[0]);
            trailSegments.RemoveAt(0);

            // Reset sortingOrder if all trail segments are deleted
            if (trailSegments.Count == 0)
            {
                sortingOrder = 100; // Reset back to the initial value
            }
        }
    }
}
