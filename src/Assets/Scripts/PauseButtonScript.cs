/*
 * Freezes game time by setting the time scale to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        Time.timeScale = 0f;
    }
}
