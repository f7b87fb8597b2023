using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/DESIGN.md, through the scenes that host/ builds, with the rules they rest on.
public class JobTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    // Loads Menu, then the scene, for a new game on that level, and runs its first frames.
    static void Load(string scene, int level = 1, int frames = 1) {
        (GameManager.score, GameManager.lives, GameManager.bonus, Input.horizontal) = (0, 3, 1, 0f);
        typeof(GameManager).GetField("level", Private).SetValue(null, level);
        typeof(Paddle).GetField("leftEdge", Private).SetValue(null, -15.2f);
        typeof(Paddle).GetField("rightEdge", Private).SetValue(null, 15.2f);
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Load(scene);
        Run(frames);
    }

    static void Run(int frames) {
        for (int i = 0; i < frames; i++) {
            Engine.Frame();
        }
    }

    static T Find<T>(string name = null) where T : Component => Object.FindObjectsOfType<T>().First(c => name == null || c.gameObject.name == name);

    static string Text(string name) => Find<Text>(name).text;

    static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);

    static Vector3 At(string name) => Find<Transform>(name).position;

    static Ball Throw(float x, float y, Vector2 velocity) {
        Ball ball = Find<Ball>();
        ball.transform.position = new Vector2(x, y);
        ball.rigidBody.velocity = velocity;
        return ball;
    }

    // The ball flies into the brick from just below, then rests at its start.
    static void Hit(Brick brick) {
        Throw(brick.transform.position.x, brick.transform.position.y - 0.8f, new Vector2(0f, 10f));
        Run(1);
        Throw(0f, -2f, Vector2.zero);
        Run(1);
    }

    static void Miss() {
        Throw(10f, -9.6f, new Vector2(0f, -10f));
        Run(1);
    }

    // One of the bricks' pickups falls from just above the paddle.
    static GameObject Drop(string prefabField, float x) {
        GameObject pickup = (GameObject)Object.Instantiate((Object)typeof(Brick).GetField(prefabField, Private).GetValue(Find<Brick>()));
        pickup.transform.position = new Vector2(x, -6.5f);
        Run(40);
        return pickup;
    }

    static void NewTable() {
        Load("Menu");
        Object.Destroy(lib.Instance.gameObject);
        Run(1);
    }

    static string Commands(string input) {
        StringWriter output = new StringWriter();
        global::Commands.Run(new StringReader(input), output);
        return output.ToString();
    }

    [Fact]
    public void Job01_HostLoadsMenuAndRunsTypedCommands() {
        string[] lines = Commands("show\nclick Next\nclick Start\nframes 2\nshow\n").Split('\n');
        Assert.Equal("Menu", lines[0]);
        Assert.Contains("Start 0.00 0.00 1.00", lines);
        Assert.Contains("no active button named Next", lines);
        Assert.Contains("Level1", lines);
    }

    [Fact]
    public void Job02_MenuStartLoadsLevel1WithHud() {
        Load("Level2", 2);
        Drop("paddleExtendIcon", 0f);
        (GameManager.score, GameManager.lives, GameManager.bonus) = (500, 1, 2);
        Miss();
        Scenes.Click("Menu");
        Run(1);
        Scenes.Click("Start");
        Run(2);
        Assert.Equal("Lives: 3", Text("LivesText"));
        Assert.Equal("Score: 0", Text("ScoreText"));
        Assert.Equal((1f, (object)1), (Find<Paddle>().transform.localScale.x, typeof(GameManager).GetField("level", Private).GetValue(null)));
    }

    [Fact]
    public void Job03_ScorePanelShowsFiveSlotsAndCloses() {
        NewTable();
        Load("Menu");
        Scenes.Click("Score");
        Assert.Equal("1 completion of the game, score: No value", Text("First"));
        Assert.Equal("5 completion of the game, score: No value", Text("Fifth"));
        Scenes.Click("Close");
        Assert.False(Shown("ScorePanel"));
    }

    [Fact]
    public void Job04_MenuExitQuits() {
        Assert.Equal("", Commands("click Exit\nshow\n"));
    }

    [Fact]
    public void Job05_BallLaunchesAfterOneSecondButNotWhilePaused() {
        Load("Level1");
        Run(49);
        Ball ball = Find<Ball>();
        Assert.Equal(0f, ball.rigidBody.velocity.magnitude);
        Run(1);
        Assert.Equal(10f, ball.rigidBody.velocity.magnitude, 3);
        Assert.True(ball.rigidBody.velocity.y <= -7.07f);
        Input.Press(KeyCode.Escape);
        Run(60);
        Assert.Equal(new Vector3(0f, -2f, 0f), ball.transform.position);
    }

    [Fact]
    public void Job06_PaddleMovesWithinEdgesAndFreezesWhenPaused() {
        Load("Level1");
        Find<Ball>().gameObject.SetActive(false);
        Input.horizontal = 1f;
        Run(10);
        Assert.Equal(6f, At("Paddle").x, 3);
        Run(20);
        Assert.Equal(15.2f, At("Paddle").x);
        Input.horizontal = -1f;
        Run(60);
        Assert.Equal(-15.2f, At("Paddle").x);
        Input.Press(KeyCode.Escape);
        Run(10);
        Assert.Equal(0f, At("Paddle").x);
    }

    [Fact]
    public void Job07_PaddleBounceTurnsByHitPointWithinSeventyFiveDegrees() {
        Load("Level1", 1, 51);
        // Left of centre, and near the left end coming in from the right.
        (float x, Vector2 velocity, float angle)[] hits = {
            (-1.2f, new Vector2(0f, -10f), 37.5f), (-2.2f, new Vector2(-7.071f, -7.071f), 75f) };
        foreach ((float x, Vector2 velocity, float angle) in hits) {
            Ball ball = Throw(x, -7.5f, velocity);
            Run(3);
            Assert.Equal(angle, Vector2.SignedAngle(Vector2.up, ball.rigidBody.velocity), 2);
            Assert.Equal(10f, ball.rigidBody.velocity.magnitude, 2);
        }
    }

    [Fact]
    public void Job08_BrickHitPlaysShowsEffectAndStepsHealth() {
        Load("Level2", 1, 51);
        Brick brick = Object.FindObjectsOfType<Brick>().First(b => b.states.Length == 2);
        Hit(brick);
        Assert.True(brick.audioSource.isPlaying);
        Assert.Equal(1, brick.health);
        Assert.Same(brick.states[0], brick.spriteRenderer.sprite);
        GameObject effect = Engine.objects.First(o => o.name == "HitEffect(Clone)");
        Run(120);
        Assert.True(effect != null);
        Run(10);
        Assert.True(effect == null);
    }

    [Fact]
    public void Job09_BrickBreakScoresWithBonusAndThrowsDebris() {
        Load("Level1", 1, 51);
        GameManager.bonus = 2;
        Brick brick = Find<Brick>();
        Hit(brick);
        Assert.Equal("2x Score: 200", Text("ScoreText"));
        Rigidbody2D debris = Engine.objects.First(o => o.name.StartsWith("Debris")).GetComponent<Rigidbody2D>();
        Assert.NotEqual(0f, debris.velocity.x);
        Assert.NotEqual(0f, debris.angularVelocity);
        Run(200);
        Assert.True(debris == null);
    }

    [Fact]
    public void Job10_PickupsChangeLivesBonusAndPaddleSize() {
        Load("Level1");
        Find<Ball>().gameObject.SetActive(false);
        Assert.True(Drop("healthIcon", 0f) == null);
        Assert.Equal(4, GameManager.lives);
        Drop("bonus2x", 0f);
        Assert.Equal("2x Score: 0", Text("ScoreText"));
        Drop("bonusMinus2x", 0f);
        Assert.Equal("-2x Score: 0", Text("ScoreText"));
        Drop("healthIcon", 10f);
        Run(40);
        Assert.False(Shown("Health(Clone)"));

        // Each size pickup lands on the paddle held at its right edge, from each size.
        Input.horizontal = 1f;
        Run(30);
        (string pickup, float scale, float edge)[] steps = {
            ("paddleExtendIcon", 1.5f, 14f), ("paddleReduseIcon", 1f, 15.2f), ("paddleReduseIcon", 0.5f, 16.4f), ("paddleExtendIcon", 1f, 15.2f) };
        foreach ((string pickup, float scale, float edge) in steps) {
            Drop(pickup, At("Paddle").x);
            Run(10);
            Assert.Equal(scale, Find<Paddle>().transform.localScale.x);
            Assert.Equal((edge, -edge), (At("Paddle").x, Find<Paddle>().getLeftEdge()));
        }
    }

    [Fact]
    public void Job11_MissCostsALifeAndTheLastShowsTheLosePanel() {
        Load("Level1", 1, 51);
        Find<Paddle>().transform.position = new Vector2(-5f, -8f);
        Miss();
        Assert.Equal(2, GameManager.lives);
        Assert.Equal(new Vector3(0f, -2f, 0f), At("Ball"));
        Assert.Equal(0f, At("Paddle").x);
        Run(50);
        GameManager.lives = 1;
        Miss();
        Assert.True(Shown("LosePanel"));
    }

    [Fact]
    public void Job12_ClearShowsWinAndNextCarriesTheGameOver() {
        Load("Level1", 1, 51);
        (GameManager.bonus, GameManager.lives) = (2, 2);
        Find<Paddle>().setLeftEdge(-14f);
        Find<Paddle>().setRightEdge(14f);
        foreach (Brick brick in Object.FindObjectsOfType<Brick>()) {
            Hit(brick);
        }
        Scenes.Click("Next");
        Run(2);
        Assert.Equal("Level2", Engine.sceneName);
        Assert.Equal("Lives: 2", Text("LivesText"));
        Assert.Equal("2x Score: 1600", Text("ScoreText"));
        Assert.Equal(1.5f, Find<Paddle>().transform.localScale.x);
    }

    [Fact]
    public void Job12_UnbreakableBrickNeitherBreaksNorBlocksTheClear() {
        Load("Level3", 3, 51);
        Brick unbreakable = Object.FindObjectsOfType<Brick>().Single(b => b.unbreakable);
        Hit(unbreakable);
        foreach (Brick brick in Object.FindObjectsOfType<Brick>().Where(b => !b.unbreakable).OrderBy(b => b.transform.position.y)) {
            Assert.False(Shown("WinPanel"));
            while (brick != null) {
                Hit(brick);
            }
        }
        Assert.True(unbreakable != null);
        Assert.True(Shown("WinPanel"));
    }

    [Fact]
    public void Job13_EscapePausesAndSoundToggles() {
        Load("Level1");
        Run(60);
        Input.Press(KeyCode.Escape);
        Run(60);
        Assert.Equal(new Vector3(0f, -2f, 0f), At("Ball"));
        Scenes.Click("Sound");
        Assert.Equal(("OffSound", "Turn off", false), (Find<Button>("Sound").image.sprite.name, Text("SoundText"), Shown("Music")));
        Scenes.Click("Sound");
        Assert.Equal(("OnSound", "Turn on", true), (Find<Button>("Sound").image.sprite.name, Text("SoundText"), Shown("Music")));
        Scenes.Click("Continue");
        Run(51);
        Assert.False(Shown("PausePanel"));
        Assert.NotEqual(-2f, At("Ball").y);
    }

    [Fact]
    public void Job14_RetryReloadsWithOneLifeAndHalfBonus() {
        Load("Level1", 1, 51);
        (GameManager.lives, GameManager.score) = (1, 300);
        Miss();
        Scenes.Click("Retry");
        Run(2);
        Assert.False(Shown("LosePanel"));
        Assert.Equal("Lives: 1", Text("LivesText"));
        Assert.Equal("-2x Score: 0", Text("ScoreText"));
    }

    [Fact]
    public void Job15_EndSceneAndBackToMenu() {
        Load("Level2", 2);
        Input.Press(KeyCode.Escape);
        Run(1);
        Scenes.Click("End");
        Run(1);
        Assert.Equal("End", Engine.sceneName);
        Assert.Equal(1, typeof(GameManager).GetField("level", Private).GetValue(null));
        Scenes.Click("Menu");
        Run(1);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void Job16_GameEndingOnLevel3RecordsItsScore() {
        NewTable();
        Load("Level3", 3, 51);
        (GameManager.lives, GameManager.score) = (1, 700);
        Miss();
        Scenes.Click("Menu");
        Run(1);
        Scenes.Click("Score");
        Assert.Equal("1 completion of the game, score: 700", Text("First"));
    }

    [Fact]
    public void Job16_FullTableKeepsTheBestFiveWithoutTies() {
        NewTable();
        Load("Menu");
        foreach (int score in new[] { 10, 20, 30, 40, 50, 60, 20 }) {
            lib.Instance.AddOrUpdateValue(score);
        }
        Assert.Equal(new[] { "60", "20", "30", "40", "50" }, Enumerable.Range(-1, 5).Select(lib.Instance.GetValueForKey));
    }

    [Fact]
    public void Job17_LibraryFollowsTheLoadedPaddle() {
        Load("Menu");
        Library library = lib.Instance.GetComponent<Library>();
        Assert.True(library.paddle == null);
        Scenes.Click("Start");
        Run(2);
        Assert.Same(Find<Paddle>(), library.paddle);
    }
}
