using UnityEngine;

public class TEST : MonoBehaviour
{
    // Public variables to set the dimensions and colors of the checkerboard
    public int checkerSize = 32; // Size of each checker in pixels
    public int textureWidth = 512; // Width of the texture in pixels
    public int textureHeight = 512; // Height of the texture in pixels
    public Color color1 = Color.yellow; // First color of the checkerboard
    public Color color2 = Color.black; // Second color of the checkerboard

    void Start()
    {
        // Create a new texture with the specified dimensions
        Texture2D checkerTexture = GenerateCheckeredTexture(textureWidth, textureHeight, checkerSize, color1, color2);

        // Set texture parameters
        checkerTexture.wrapMode = TextureWrapMode.Repeat;  // Repeat the texture across the plane
        // Point filtering keeps the checker edges hard. Bilinear filtering would blur the colour
        // boundaries.
        checkerTexture.filterMode = FilterMode.Point;  // Keep the texture crisp without blurring

        // Apply texture to the plane
        Renderer renderer = GetComponent<Renderer>();
        renderer.material = new Material(Shader.Find("Unlit/Texture"));  // Use an unlit texture shader
        renderer.material.mainTexture = checkerTexture;

        // Stretch plane to cover the camera's view
        float cameraHeight = Camera.main.orthographicSize * 2;
        // This relies on an orthographic main camera. For example, orthographicSize 5 with aspect
        // 16/9 scales to 10 by about 17.78.
        float cameraWidth = cameraHeight * Camera.main.aspect;
        transform.localScale = new Vector3(cameraWidth, cameraHeight, 1f);
    }

    // Function to generate a checkered texture
    Texture2D GenerateCheckeredTexture(int width, int height, int checkerSize, Color col1, Color col2)
    {
        // Create a new Texture2D object
        Texture2D texture = new Texture2D(width, height);

        // Generate the checkerboard pattern
        for (int y = 0; y < height; y++)
        {
            // Integer division groups pixels into cells. With checkerSize 32, pixels 0–31 are cell
            // 0 and 32–63 are cell 1. The parity of column plus row alternates the colours. A
            // checkerSize of 0 throws DivideByZeroException.
            for (int x = 0; x < width; x++)
            {
                // Determine color based on checkerboard pattern
                bool isPrimaryColor = ((x / checkerSize + y / checkerSize) % 2 == 0);
                texture.SetPixel(x, y, isPrimaryColor ? col1 : col2);
            }
        }

        // Apply changes to the texture
        texture.Apply();
        return texture;
    }
}
