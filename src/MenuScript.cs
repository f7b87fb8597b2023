/*
 * Handles the menu buttons. Start resets the shared run values and loads Level1, Exit quits, and
 * Score shows the five saved table entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour {
   public GameObject scorePanel;
   public UnityEngine.UI.Text firstText;
   public UnityEngine.UI.Text secondText;
   public UnityEngine.UI.Text thirdText;
   public UnityEngine.UI.Text fourthText;
   public UnityEngine.UI.Text fifthText;
   public void StartTheGame() {
        // A new game starts from the first values.
        GameManager.score = 0;
        GameManager.lives = 3;
        GameManager.bonus = 1;
        SceneManager.LoadScene("Level1");
    }

   public void Exit() {
       // Application.Quit has no effect when running in the editor.
       Application.Quit();
   }

    /// <summary>
    /// The table's keys run from -1 to 3 because lib gives each new entry the key Count - 1. A
    /// missing key shows "No value".
    /// </summary>
    public void Score() {
        firstText.text = "1 completion of the game, score: " + lib.Instance.GetValueForKey(-1);
        secondText.text = "2 completion of the game, score: " + lib.Instance.GetValueForKey(0);
        thirdText.text = "3 completion of the game, score: " + lib.Instance.GetValueForKey(1);
        fourthText.text = "4 completion of the game, score: " + lib.Instance.GetValueForKey(2);
        fifthText.text = "5 completion of the game, score: " + lib.Instance.GetValueForKey(3);
        scorePanel.SetActive(true);
    }

    public void Close() {
        scorePanel.SetActive(false);
    }
}
