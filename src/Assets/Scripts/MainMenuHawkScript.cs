using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wanders between random points inside the bounds while ping-ponging its wing sprites.
/// </summary>
public class MainMenuHawkScript : MonoBehaviour
{
    public float moveTime = 1f; 
    public float moveInterval = 2f;   // Time interval between potential movements
    public List<Sprite> animateSprites;

    public float minY = -3f;          // Minimum random Y value
    public float maxY = 3f;           // Maximum random Y value
    public float minX = -5f;
    public float maxX = 5f;

    private Vector3 targetPosition;
    private float timer = 0f;
    private int direction = 1;

    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex = 0;

    void Start()
    {
        // Initialize the target position randomly within bounds
        targetPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.position.z);
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (animateSprites.Count > 0)
            StartCoroutine(AnimateSprite());
    }

    void Update()
    {
        // Increment the timer
        timer += Time.deltaTime;

        // Check if enough time has passed to allow for a potential new target position
        if (timer >= moveInterval)
        {
            timer = 0f; // Reset the timer

            // Random chance to change direction (e.g., 50% chance)
            if (Random.value > 0.5f)
            {
                targetPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), transform.position.z);
            }
        }

        // Move smoothly towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime / moveTime * (targetPosition - transform.position).magnitude);
    }

    private IEnumerator AnimateSprite()
    {
        while (true)
        {
            if (animateSprites.Count > 0)
            {
                // Same ping-pong order as the enemy: with 4 sprites 0, 1, 2, 3, 2, 1, 0.
                spriteRenderer.sprite = animateSprites[currentSpriteIndex];
                currentSpriteIndex += direction;
                if (currentSpriteIndex >= animateSprites.Count - 1 || currentSpriteIndex <= 0)
                    direction *= -1;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }
}
