/*
 * A button handler that loads the scene named Menu.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class EndScript : MonoBehaviour { 
    public void Menu() {
         SceneManager.LoadScene("Menu");
     }
}
