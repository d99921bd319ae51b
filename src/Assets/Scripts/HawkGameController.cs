/*
 * Runs the gameplay scene. Each frame it reads the larger of the two gamepad triggers, moves the
 * enemy vertically with it, and treats each press-and-release as a flap. A flap reaches the goal
 * when its peak hits 0.6; each such flap scores a point, and five in a row spawn a coin worth five
 * when the enemy touches it. Clouds and coins are spawned here, kept in lists and destroyed when
 * off screen or expired. It also scrolls its own background texture and toggles the pause menu on
 * Escape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HawkGameController : MonoBehaviour
{
    public GameObject enemy;
    private EnemyMovement enemyScript;
    public GameObject Goal;
    public AudioManagerScript Audio;
    private List<CoinScript> coins = new List<CoinScript>();
    private List<CloudScript> clouds = new List<CloudScript>();
    public Text scoreText;
    private int score = 0;
    public GameObject PauseMenu;
    public float shift = 0.1f;
    private Material backgroundMaterial;
    private float offset = 0f;
    /// <summary>
    /// World-space screen bounds, computed once in Start from the main camera.
    /// </summary>
    private float screenRightEdge;
    private float screenLeftEdge;
    private float screenTopEdge;
    private float screenBottomEdge;
    public GameObject coinPrefab;
    public GameObject cloudPrefab;
    /// <summary>
    /// Flap state: true while a flap is being measured. It is false after the flap ends, until
    /// ResetGamepad sees the triggers released.
    /// </summary>
    private bool waitingForReset = true;
    /// <summary>
    /// Counts goal-reaching flaps in a row; a flap that ends below the goal resets it to zero.
    /// </summary>
    private int consecutiveGoals = 0;
    /// <summary>
    /// Lets the goal sound play only once per flap, even though GoalMet is called every frame while
    /// the peak stays high.
    /// </summary>
    private bool executeOnce = true;
    /// <summary>
    /// Peak trigger value of the current flap, in the 0 to 1 range that trigger reads return.
    /// </summary>
    private float highestTriggerValue = 0f;
    private bool isPaused = false;

    void Start()
    {
        Audio = AudioManagerScript.Instance;
        screenRightEdge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        screenLeftEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        screenTopEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        screenBottomEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;

        // Integer Random.Range leaves out the upper bound, so 3 to 9 clouds are scattered over the
        // visible area.
        int numberOfClouds = Random.Range(3, 10);
        for (int i = 0; i < numberOfClouds; i++)
        {
            float randomX = Random.Range(screenLeftEdge, screenRightEdge);
            float randomY = Random.Range(screenBottomEdge, screenTopEdge);
            Vector3 spawnPosition = new Vector3(randomX, randomY, 7f);

            GameObject spawnedObject = Instantiate(cloudPrefab, spawnPosition, Quaternion.identity);
            CloudScript cloudScript = spawnedObject.GetComponent<CloudScript>();
            if (cloudScript != null)
                clouds.Add(cloudScript);
            else
                Debug.LogError("Spawned cloud does not have a CloudScript component!");
        }
        // Adding zero just draws the initial "Score: 0".
        UpdateScoreText(0);
        enemyScript = enemy.GetComponent<EnemyMovement>();
        PauseMenu.SetActive(isPaused);

        if (enemyScript == null)
        {
            Debug.LogError("Enemy Script could not be found and is null.");
        }

        // Background scrolling needs a SpriteRenderer on this object; without one,
        // backgroundMaterial stays null and Update skips the scroll.
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        if (renderer != null && renderer.material != null)
        {
            backgroundMaterial = renderer.material;
        }
        StartCoroutine(SpawnCloudsRoutine());
    }

    void Update()
    {
        InputSystem.Update();
        InputSystem.settings.backgroundBehavior = InputSettings.BackgroundBehavior.IgnoreFocus;

        // Only shows or hides the menu; the pause and resume buttons change the time scale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;
            PauseMenu.SetActive(isPaused);
        }

        if (backgroundMaterial != null)
        {
            // The offset grows by shift per second; with shift 0.1 it reaches 1.0 after 10
            // seconds.
            offset += Time.deltaTime * shift;
            backgroundMaterial.mainTextureOffset = new Vector2(offset, 0);
        }

        // Coin pickup and cleanup run before the gamepad check, so they keep working when no
        // controller is connected.
        CheckAndUpdateScore();
        DeleteOffscreenClouds();
        DeleteCoins();
        Gamepad gamepad = Gamepad.current;
        if (gamepad == null)
            return;

        InputSystem.Update();

        float leftTriggerInput = gamepad.leftTrigger.ReadValue();
        float rightTriggerInput = gamepad.rightTrigger.ReadValue();

        // Either trigger drives the enemy, and the stronger press wins.
        float input = Mathf.Max(leftTriggerInput, rightTriggerInput);


        enemyScript.MoveEnemyVertical(input);

        // Peak tracking and goal checks run only while a flap is open.
        if (waitingForReset)
        {
            if (input > highestTriggerValue)
            {
                highestTriggerValue = input;
            }

            // Determine if goal is met based on highestTriggerValue
            if (highestTriggerValue >= 0.6f) // 60%
            {
                // Follows the running peak, not the current input, so the line stays lit for the
                // rest of a flap once 0.6 is passed.
                Goal.GetComponent<GoalScript>().GoalMet();
                if (executeOnce)
                {
                    Audio.playGoalSound();
                    executeOnce = false;
                }
            }
            else
            {
                Goal.GetComponent<GoalScript>().GoalNotMet();
            }

            // A flap ends when input falls more than 0.3 below its peak; a peak of 0.8 ends once
            // input drops under 0.5.
            if (input < highestTriggerValue - 0.3)
            {
                // Exiting flap action
                if (highestTriggerValue < 0.6f) // 60% 
                {
                    consecutiveGoals = 0; // Reset if goal was not reached
                } else {
                    UpdateScoreText(1);
                    consecutiveGoals++;
                    if (consecutiveGoals >= 5)
                    {
                        SpawnCoin(); // Spawn coin after 5 consecutive flaps
                        consecutiveGoals = 0;
                    }
                }

                // Closes the flap. ResetGamepad re-arms it only after the triggers fall below 0.3,
                // so one long press cannot count twice.
                waitingForReset = false;
                StartCoroutine(ResetGamepad());
            }
        }
    }


    private IEnumerator SpawnCloudsRoutine()
    {
        while (true)
        {
            // Spawn clouds and wait for a random interval
            SpawnClouds();
            yield return new WaitForSeconds(Random.Range(0f, 2f));
        }
    }

    private void SpawnClouds()
    {
        // Each batch has 1 to 4 clouds, placed up to 2 units past the right edge so they drift in
        // from off screen.
        int numberOfClouds = Random.Range(1, 5);
        for (int i = 0; i < numberOfClouds; i++)
        {
            float randomX = Random.Range(screenRightEdge, screenRightEdge + 2);
            float randomY = Random.Range(screenBottomEdge, screenTopEdge);
            Vector3 spawnPosition = new Vector3(randomX, randomY, 7f);

            GameObject spawnedObject = Instantiate(cloudPrefab, spawnPosition, Quaternion.identity);
            CloudScript cloudScript = spawnedObject.GetComponent<CloudScript>();
            if (cloudScript != null)
                clouds.Add(cloudScript);
            else
                Debug.LogError("Spawned cloud does not have a CloudScript component!");
        }
    }

    private void DeleteCoins()
    {
        // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
        for (int i = coins.Count - 1; i >= 0; i--)
        {
            CoinScript coin = coins[i];

            if (coin.checkTimer())
            {
                Destroy(coin.gameObject);
                coins.RemoveAt(i);
            }
        }
    }

    private void DeleteOffscreenClouds()
    {
        for (int i = clouds.Count - 1; i >= 0; i--)
        {
            CloudScript cloud = clouds[i];

            if (cloud.transform.position.x < screenLeftEdge - 2)
            {
                Destroy(cloud.gameObject);
                clouds.RemoveAt(i);
            }
        }
    }

    public void SpawnCoin()
    {
        // The coin appears at the top centre, and CoinScript then lowers it to about y 0.75.
        Vector3 spawnPosition = new Vector3(0, screenTopEdge, 5f);

        GameObject spawnedObject = Instantiate(coinPrefab, spawnPosition, Quaternion.identity);
        CoinScript coinScript = spawnedObject.GetComponent<CoinScript>();
        if (coinScript != null)
            coins.Add(coinScript);
        else
            Debug.LogError("Spawned coin does not have a CoinScript component!");
    }

    /// <summary>
    /// Pickup is a square test: both axis distances to the enemy must be within 0.75 world units.
    /// </summary>
    private void CheckAndUpdateScore()
    {
        for (int i = coins.Count - 1; i >= 0; i--)
        {
            CoinScript coin = coins[i];
            if (coin != null && enemy != null)
            {
                float xDistance = Mathf.Abs(coin.transform.position.x - enemy.transform.position.x);
                float yDistance = Mathf.Abs(coin.transform.position.y - enemy.transform.position.y);
                float threshold = 0.75f;

                if (xDistance <= threshold && yDistance <= threshold)
                {
                    Audio.playCoinSound();
                    UpdateScoreText(5);
                    Destroy(coin.gameObject);
                    coins.RemoveAt(i);
                }
            }
        }
    }
    private void UpdateScoreText(int update)
    {
        score += update;
        if (scoreText != null)
        {
            scoreText.text = "Score: " + score;
        }
    }

    /// <summary>
    /// Checks both triggers once per frame until the larger drops below 0.3. It then clears the
    /// peak and re-arms both the flap and the goal sound.
    /// </summary>
    private IEnumerator ResetGamepad()
    {
        Gamepad gamepad = Gamepad.current;
        if (gamepad == null)
            yield return null;

        while (true)
        {
            float leftTriggerInput = gamepad.leftTrigger.ReadValue();
            float rightTriggerInput = gamepad.rightTrigger.ReadValue();
            float input = Mathf.Max(leftTriggerInput, rightTriggerInput);

            if (input < 0.3f)
            {
                waitingForReset = true;
                executeOnce = true;
                highestTriggerValue = 0f; // Reset the highest recorded trigger value
                yield break;
            }

            yield return null;
        }
    }
}
