/*
 * Restores normal game time by setting the time scale to one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResumeButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        Time.timeScale = 1f;
    }
}
