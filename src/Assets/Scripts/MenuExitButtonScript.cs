/*
 * Quits the application when its button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuExitButtonScript : MonoBehaviour
{
    public void OnButtonClick()
    {
        Application.Quit();
    }
}
