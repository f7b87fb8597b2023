/*
 * Keeps the run's score, lives and score multiplier in static fields so they survive scene loads,
 * and tracks the ball, paddle and bricks of the current scene. Bricks report hits here to add
 * points, and the miss zone reports lost balls; either can end the round. While gameOver is set,
 * the paddle is frozen and the ball is not relaunched. UI buttons call the pause, sound, level and
 * menu methods, and levels load as scenes named Level plus a number.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool gameOver;
    public Ball ball {get; private set;}
    public Paddle paddle {get; private set;}
    public Brick[] bricks {get; private set;}
    public UnityEngine.UI.Text livesText;
    public UnityEngine.UI.Text scoreText;
    public static int score = 0;
    public static double bonus = 1;
    public static int lives = 3;
    public GameObject gameWinPanel;
    public GameObject gameLosePanel;
    public GameObject gamePausePanel;
    private static int level = 1;
    public Sprite OffSound;
    public Sprite OnSound;
    public UnityEngine.UI.Button soundButton;
    public UnityEngine.UI.Text sound;

    public GameObject music;

    private void Start() {
        NewGame();
    }

    private void Update() {
        livesText.text = "Lives: " + lives.ToString();
        // The score label shows which multiplier is active.
        if (bonus == 2){
            scoreText.text = "2x Score: " + score.ToString();
        } else if (bonus == 0.5){
            scoreText.text = "-2x Score: " + score.ToString();
        } else {
            scoreText.text = "Score: " + score.ToString();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GamePause();
        }
    }

    private void NewGame() {
        gameOver = false;
        ball = FindObjectOfType<Ball>();
        paddle = FindObjectOfType<Paddle>();
        // Bricks are gathered once. A destroyed brick then compares equal to null, and Cleared
        // skips it.
        bricks = FindObjectsOfType<Brick>();
    }

    private void ResetLevel() {
        ball.resetBall();
        paddle.resetPaddle();
    }

    private void GameOver() {
        gameOver = true;
        // Both a win and a loss arrive here. Lives left over means the round ended because the
        // bricks were cleared.
        if (lives <= 0) {
            gameLosePanel.SetActive(true);
        } else {
            gameWinPanel.SetActive(true);
        }

        // Only a run that ends on level 3 is submitted to the score table.
        if (level == 3) {
            lib.Instance.AddOrUpdateValue(score);
        }

        // gameOver is already set, so the ball is parked and not relaunched.
        ResetLevel();
    }

    public void Miss() {
        lives--;

        if (lives > 0) {
            ResetLevel();
        } else {
            GameOver();
        }
    }

    public void Hit(Brick brick) {
        // Points are scaled by the multiplier and truncated. For example, 100 points give 50 at
        // 0.5 and 200 at 2.
        score += (int)(brick.points * bonus);

        if (Cleared()) {
            GameOver();
        }
    }

    public void GamePause() {
        // Setting gameOver before the reset stops the paddle and keeps the ball from relaunching.
        gameOver = true;
        ResetLevel();
        gamePausePanel.SetActive(true);
    }

    public void ChangeSoundButton () {
        if (soundButton.image.sprite == OnSound) { 
            soundButton.image.sprite = OffSound;
            sound.text = "Turn off";
            music.SetActive(false);
        } else {
            soundButton.image.sprite = OnSound;
            sound.text = "Turn on";
            music.SetActive(true);
        }
    }

    public void endGame() {
        level = 1;
        // The edges are static in Paddle, so they are restored to normal width before the scene
        // changes.
        paddle.setLeftEdge(-15.2f);
        paddle.setRightEdge(15.2f);
        SceneManager.LoadScene("End");
    }

    public void continueGame() {
        gameOver = false;
        ResetLevel();
        gamePausePanel.SetActive(false);
    }

    public void nextLevel() {
        ++level;
        SceneManager.LoadScene("Level" + level);
    }

    /// <summary>
    /// Reloads the current level and restarts it with score 0, one life and a 0.5 multiplier.
    /// </summary>
    public void resetLevel() {
        SceneManager.LoadScene("Level" + level);
        score = 0;
        lives = 1;
        bonus = 0.5;
    }

    public void toMenu() {
        level = 1;
        paddle.setLeftEdge(-15.2f);
        paddle.setRightEdge(15.2f);
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Returns true when each gathered brick is destroyed, inactive or unbreakable.
    /// </summary>
    public bool Cleared() {
        for (int i = 0; i < bricks.Length; i++) {
            if (bricks[i] != null && bricks[i].gameObject.activeInHierarchy && !bricks[i].unbreakable) {
                return false;
            }
        }

        return true;
    }
}
