/*
 * Loads the gameplay scene and switches the persistent audio manager to gameplay music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        SceneManager.LoadScene("Hawk Sample");
        AudioManagerScript.Instance.PlayGameplayMusic();
    }
}
