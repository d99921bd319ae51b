/*
 * Stretches a finish line across the screen width. It swaps between a not-met and a met sprite as
 * the game controller reports the goal state.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour
{
    [Header("Goal Settings")]
    public float finishLineHeight = 1f;
    [Header("Sprites")]
    public Sprite notMetSprite;
    public Sprite metSprite;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Guards the swaps, so calls made every frame change the sprite only on a real transition.
    /// </summary>
    private bool goalMet = false;


    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Must be set before FitToScreenWidth, which sizes the line from the current sprite's
        // bounds.
        spriteRenderer.sprite = notMetSprite;
        FitToScreenWidth(finishLineHeight);
    }
    public void GoalMet()
    {
        if (!goalMet)
        {
            goalMet = true;
            spriteRenderer.sprite = metSprite;
        }

    }

    public void GoalNotMet()
    {
        if (goalMet)
        {
            goalMet = false;
            spriteRenderer.sprite = notMetSprite;
        }

    }
    private void FitToScreenWidth(float targetHeightWorldUnits)
    {
        // Visible width in world units. Orthographic size 5 at aspect 16/9 gives about 17.8, so a
        // sprite 2 units wide gets an x scale of about 8.9.
        float screenWidth = Camera.main.orthographicSize * 2 * Camera.main.aspect;
        Sprite sprite = spriteRenderer.sprite;
        if (sprite == null) return;

        Vector2 spriteBounds = sprite.bounds.size;
        Vector3 localScale = transform.localScale;

        localScale.x = screenWidth / spriteBounds.x;
        localScale.y = targetHeightWorldUnits / spriteBounds.y;

        transform.localScale = localScale;
    }
}
