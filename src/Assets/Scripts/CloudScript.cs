/*
 * Gives each cloud a random sprite at start and drifts it left at moveSpeed world units per
 * second. The game controller destroys it once it is off screen.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
    public Sprite[] cloudSprites;
    public float speed = 1.0f;
    public float moveSpeed = 2f;
    private SpriteRenderer spriteRenderer;
    

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError("No SpriteRenderer found on the Cloud GameObject!");
            return;
        }
        if (cloudSprites != null && cloudSprites.Length > 0)
        {
            // Integer Random.Range leaves out the upper bound, so every array index can come up
            // and none is out of range.
            int randomIndex = Random.Range(0, cloudSprites.Length);
            spriteRenderer.sprite = cloudSprites[randomIndex];
        }
        else
        {
            Debug.LogWarning("No cloud sprites assigned in the Unity Inspector.");
        }
    }

    void Update()
    {
        moveLeft();
    }

    private void moveLeft()
    {
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
    }
}
