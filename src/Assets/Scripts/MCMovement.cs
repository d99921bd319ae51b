/*
 * Plays a frame animation in bursts. Each StartAnimation call shows fps frames spaced 1/fps
 * seconds apart, so fps 12 shows 12 frames about 0.083 s apart, roughly one second in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MCMovement : MonoBehaviour
{
    public Sprite[] sprites; // Assign 10 sprites in the Inspector
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Kept across calls, so each burst continues from the frame where the previous one stopped;
    /// the modulo in the loop wraps it.
    /// </summary>
    private int currentIndex = 0;
    private Coroutine animationCoroutine;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (sprites.Length < 10)
        {
            Debug.LogError("Assign 10 sprites in the Inspector!");
        }
    }
    void Update()
    {

    }
    public void StartAnimation(int fps)
    {
        // A new call cancels a running burst, so two coroutines never advance the frame at the
        // same time.
        if (animationCoroutine != null)
            StopCoroutine(animationCoroutine);

        animationCoroutine = StartCoroutine(AnimateMovement(fps));
    }

    private IEnumerator AnimateMovement(int fps)
    {
        int totalFrames = fps;
        for (int i = 0; i < totalFrames; i++)
        {
            spriteRenderer.sprite = sprites[currentIndex % sprites.Length];
            currentIndex++; // Move to the next frame

            yield return new WaitForSeconds(1f / fps);
        }

        animationCoroutine = null;
    }
}
