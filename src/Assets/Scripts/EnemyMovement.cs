/*
 * Places the enemy vertically from a 0 to 1 input, measured from where it started. It also steps
 * its sprite frames forward and back every 0.15 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float maxMoveDistance = 5f; // How far the enemy can move up and down
    public float moveSpeed = 5f; // How smoothly it moves
    public Transform mainCharacter;
    public List<Sprite> animateSprites;
    private int direction = 1;

    private Vector3 startPosition;
    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex = 0;

    void Start()
    {
        // Anchor for MoveEnemyVertical: every later position is an offset from here.
        startPosition = transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (animateSprites.Count > 0)
            StartCoroutine(AnimateSprite());
    }

    private IEnumerator AnimateSprite()
    {
        while (true)
        {
            if (animateSprites.Count > 0)
            {
                spriteRenderer.sprite = animateSprites[currentSpriteIndex];
                currentSpriteIndex += direction;
                // Reverses at either end; with 4 sprites the order runs 0,1,2,3,2,1,0,1.
                if (currentSpriteIndex >= animateSprites.Count - 1 || currentSpriteIndex <= 0)
                    direction *= -1;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    public void MoveEnemyVertical(float input)
    {
        // Jumps straight to the target; input 0.6 with maxMoveDistance 5 puts the enemy 3 units
        // above its start.
        Vector3 targetPosition = startPosition + Vector3.up * (input * maxMoveDistance);        
        transform.position = targetPosition;
    }
}
