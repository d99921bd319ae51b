/*
 * Animates a coin sprite, lowers it into place and reports when its ten-second lifetime has run
 * out. The game controller polls checkTimer and destroys the coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    public bool collected = false;
    public float moveSpeed = 2f;
    public List<Sprite> spriteAnimation;
    private float lifetime = 10f;
    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex = 0;
    private float creationTime;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        creationTime = Time.time;
        StartCoroutine(Animate());
    }

    // Update is called once per frame
    void Update()
    {
        moveIntoPosition();
    }

    private IEnumerator Animate()
    {
        while (true)
        {
            spriteRenderer.sprite = spriteAnimation[currentSpriteIndex];
            // Wraps to 0 after the last sprite; with 4 sprites the order is 0,1,2,3,0.
            currentSpriteIndex = (spriteAnimation.Count <= currentSpriteIndex + 1) ? 0 : currentSpriteIndex + 1;
            yield return new WaitForSeconds(0.15f);
        }
    }

    private void moveIntoPosition()
    {
        Vector3 targetPosition = new Vector3(0, 0.75f, 5f);
        // Moves down only while at or above y 0.75, so the coin settles just below that height and
        // stays there.
        if (targetPosition.y <= transform.position.y)
        {
            transform.position += Vector3.down * moveSpeed * Time.deltaTime;
        }
    }
    public bool checkTimer()
    {
        // Time.time stops advancing when the time scale is 0, so paused time does not count toward
        // the lifetime.
        return Time.time - creationTime >= lifetime;
    }


}
