/*
 * Scrolls its sprite's texture horizontally by scrollSpeed offset units per second.
 */
using UnityEngine;

public class MainMenuBGScript : MonoBehaviour
{
    public float scrollSpeed = 0.15f;
    private Material material;
    private Vector2 offset;

    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;
        offset = new Vector2(scrollSpeed, 0f); // Scroll left to right
    }

    void Update()
    {
        material.mainTextureOffset += offset * Time.deltaTime;
    }
}
