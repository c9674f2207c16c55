/*
 * Button handlers: one loads the scene named main, and the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void STAAART(){
        SceneManager.LoadScene("main");
    }

    public void CLOOOSE(){
        Application.Quit();
    }
}
