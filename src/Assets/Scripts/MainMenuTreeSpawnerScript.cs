using System.Collections.Generic;
using UnityEngine;

public class MainMenuTreeSpawnerScript : MonoBehaviour
{
    public GameObject treePrefab; // Tree prefab to be spawned
    public float spawnInterval = 2f;
    public float offScreenX = 10f;    // X position beyond which objects are deleted

    public float minY = -3f;
    public float maxY = 3f;

    private List<GameObject> spawnedTrees; // List to keep track of spawned objects
    private float timer = 0f;

    void Start()
    {
        spawnedTrees = new List<GameObject>();
    }

    void Update()
    {
        // Increment timer
        timer += Time.deltaTime;

        // Spawn a new tree if enough time has passed
        if (timer >= spawnInterval)
        {
            // Only half the intervals spawn a tree, so trees come on average every 2 *
            // spawnInterval, 4 seconds at the default.
            if (Random.value > 0.5)
                SpawnTree();
            timer = 0f; // Reset timer
        }
        // Backwards so RemoveAt does not skip the next tree.
        for (int i = spawnedTrees.Count - 1; i >= 0; i--)
        {
            GameObject tree = spawnedTrees[i];
            // Deleted at the mirror of the spawn x.
            if (tree.transform.position.x < -offScreenX)
            {
                Destroy(tree); // Destroy the tree
                spawnedTrees.RemoveAt(i); // Remove from list
            }
        }
        foreach (GameObject tree in spawnedTrees)
        {
            // The prefab must carry a TreeScript; it is looked up again every frame.
            tree.GetComponent<TreeScript>().MoveTree(0.15f);
        }
    }

    void SpawnTree()
    {
        // Spawn the tree prefab off screen to the right
        GameObject tree = Instantiate(treePrefab, new Vector3(offScreenX, -2.25f, 0), Quaternion.identity);

        // Add spawned tree to list for deletion and movement tracking
        spawnedTrees.Add(tree);
    }
}
