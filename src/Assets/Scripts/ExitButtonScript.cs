/*
 * Loads the Main Menu scene and switches the persistent audio manager to menu music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        SceneManager.LoadScene("Main Menu");
        AudioManagerScript.Instance.PlayMainMenuMusic();

    }
}
