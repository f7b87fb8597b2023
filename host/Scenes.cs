/*
 * Builds each named scene as a tree of game objects and components for the engine to load.
 * Register maps scene names to builder methods; each builder places a camera and then wires
 * scripts to buttons, texts, hidden panels and prefabs through small helpers. Click and Show drive
 * and read a built scene by object name, so names chosen here are what callers look up. Private
 * serialized fields are filled by reflection after the component is added, so a builder must
 * create a component before setting it up.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for the scripts of src/: builds the scenes they load by name, in code, the
// way the engine's scene files would, with blank placeholder art.
public static class Scenes
{
    /// <summary>
    /// Stores builders, not scenes, so every load makes fresh objects; the End scene's camera is
    /// built first because it is an argument evaluated before Button places its own object.
    /// </summary>
    public static void Register() {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Level1"] = () => Level(1);
        Engine.scenes["Level2"] = () => Level(2);
        Engine.scenes["Level3"] = () => Level(3);
        Engine.scenes["End"] = () => Button("Menu", null, Camera(5f).AddComponent<EndScript>().Menu);
    }

    // Clicks the active button of that name; false where there is none.
    public static bool Click(string name) {
        // Several buttons can share a name (Menu and End sit in both the pause and lose panels);
        // the first one found wins.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        button?.onClick();
        return button != null;
    }

    // The scene's name, then a line for each active object: name, x, y, scale x and a Text's text.
    public static string Show() =>
        string.Concat(Engine.objects.Where(o => o.activeInHierarchy).Select(o => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00} {3:0.00}{4}\n",
            o.name, o.transform.position.x, o.transform.position.y, o.transform.localScale.x, o.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")).Prepend(Engine.sceneName + "\n"));

    /// <summary>
    /// Buttons sit at the root while the score panel starts hidden, so its five empty texts and
    /// Close button stay out of Show until the panel is activated.
    /// </summary>
    static void Menu() {
        Camera(5f);
        GameObject keeper = Place("lib", 0f, 0f);
        keeper.AddComponent<lib>();
        keeper.AddComponent<Library>();
        MenuScript menu = Place("Canvas", 0f, 0f).AddComponent<MenuScript>();
        Button("Start", null, menu.StartTheGame);
        Button("Score", null, menu.Score);
        Button("Exit", null, menu.Exit);
        menu.scorePanel = Panel("ScorePanel");
        (menu.firstText, menu.secondText, menu.thirdText) = (Text("First", menu.scorePanel, ""), Text("Second", menu.scorePanel, ""), Text("Third", menu.scorePanel, ""));
        (menu.fourthText, menu.fifthText) = (Text("Fourth", menu.scorePanel, ""), Text("Fifth", menu.scorePanel, ""));
        Button("Close", menu.scorePanel, menu.Close);
    }

    // Walls around a 16:9 view of height 20 that the paddle's edges (±15.2, ±14, ±16.4 for its
    // three sizes) meet, and one more row of bricks on each later level.
    static void Level(int level) {
        // Orthographic size 10 gives a view 20 high and about 35.56 wide, so the walls' inner
        // edges at ±17.6 and 10 sit just past the view's edges of about ±17.78 and ±10, and the
        // miss zone lies wholly below the bottom edge at -10.
        Camera(10f);
        Box(Place("Left", -18.1f, 0f), 1f, 22f);
        Box(Place("Right", 18.1f, 0f), 1f, 22f);
        Box(Place("Top", 0f, 10.5f), 38f, 1f);
        Box(Place("MissZone", 0f, -10.5f), 38f, 1f).AddComponent<MissZone>();
        Box(Place("Paddle", 0f, -8f), 4.8f, 0.5f).AddComponent<Paddle>();
        GameObject ball = Box(Place("Ball", 0f, -2f), 0.5f, 0.5f);
        Rigidbody2D ballBody = ball.AddComponent<Rigidbody2D>();
        (ballBody.gravityScale, ballBody.bouncy) = (0f, true);
        // AddForce gives speeed × 0.02 s: 10 units a second.
        ball.AddComponent<Ball>().speeed = 500f;

        // The effect and the prefabs below are made once per level and shared by every brick.
        GameObject effect = Engine.Prefab("HitEffect");
        effect.AddComponent<ObjectDestroy>();
        (string field, GameObject prefab)[] prefabs = {
            ("destructableRef", Debris("Debris1", -150f, 2000f)), ("destructableRef2", Debris("Debris2", 150f, -2000f)),
            ("healthIcon", Pickup<Health>("Health")), ("paddleReduseIcon", Pickup<ReducePaddle>("ReducePaddle")),
            ("paddleExtendIcon", Pickup<ExtendPaddle>("ExtendPaddle")), ("bonus2x", Pickup<Bonus2x>("Bonus2x")),
            ("bonusMinus2x", Pickup<BonusMinus2x>("BonusMinus2x")) };
        for (int row = 0; row < level; row++) {
            for (int column = 0; column < 8; column++) {
                // Columns run from x -14 to 14 in steps of 4, so 3.6-wide bricks leave 0.4 gaps;
                // rows step down 1.6 from y 8, so row 2 sits at 4.8.
                GameObject brickObject = Box(Place("Brick", -14f + 4f * column, 8f - 1.6f * row), 3.6f, 1f);
                brickObject.AddComponent<SpriteRenderer>();
                Brick brick = brickObject.AddComponent<Brick>();
                brick.audioSource = brickObject.AddComponent<AudioSource>();
                // Lower rows take more hits: a sprite for each hit point.
                brick.states = Enumerable.Range(1, Math.Min(row + 1, 3)).Select(n => new Sprite("Brick" + n)).ToArray();
                // On level 3 this makes the brick at x -2, y 4.8 the only unbreakable one.
                brick.unbreakable = level == 3 && row == 2 && column == 3;
                brick.explosion = effect.transform;
                foreach ((string field, GameObject prefab) in prefabs) {
                    // Each brick gets the same field list, so every brick can drop any debris or
                    // pickup.
                    Set(brick, field, prefab);
                }
            }
        }

        GameManager manager = Place("GameManager", 0f, 0f).AddComponent<GameManager>();
        (manager.livesText, manager.scoreText) = (Text("LivesText", null, ""), Text("ScoreText", null, ""));
        manager.music = Place("Music", 0f, 0f);
        // Music starts as soon as the level is built, before any pause panel exists.
        manager.music.AddComponent<AudioSource>().Play();
        (manager.OnSound, manager.OffSound) = (new Sprite("OnSound"), new Sprite("OffSound"));
        manager.gamePausePanel = Panel("PausePanel");
        Button("Continue", manager.gamePausePanel, manager.continueGame);
        manager.soundButton = Button("Sound", manager.gamePausePanel, manager.ChangeSoundButton);
        // The sound button starts on the on sprite, and its child text reads Turn on.
        manager.soundButton.image.sprite = manager.OnSound;
        manager.sound = Text("SoundText", manager.soundButton.gameObject, "Turn on");
        Button("Menu", manager.gamePausePanel, manager.toMenu);
        Button("End", manager.gamePausePanel, manager.endGame);
        manager.gameWinPanel = Panel("WinPanel");
        // Levels 1 and 2 win into the next level; level 3 wins into the End scene.
        Button(level < 3 ? "Next" : "End", manager.gameWinPanel, level < 3 ? manager.nextLevel : manager.endGame);
        manager.gameLosePanel = Panel("LosePanel");
        Button("Retry", manager.gameLosePanel, manager.resetLevel);
        Button("Menu", manager.gameLosePanel, manager.toMenu);
        Button("End", manager.gameLosePanel, manager.endGame);
    }

    /// <summary>
    /// A null parent leaves the object at the root of the scene.
    /// </summary>
    static GameObject Place(string name, float x, float y, GameObject parent = null) {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector2(x, y);
        placed.transform.parent = parent?.transform;
        return placed;
    }

    static GameObject Camera(float orthographicSize) {
        GameObject view = Place("Main Camera", 0f, 0f);
        view.AddComponent<Camera>().orthographicSize = orthographicSize;
        return view;
    }

    static GameObject Box(GameObject owner, float width, float height) {
        owner.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return owner;
    }

    /// <summary>
    /// Panels start inactive, so their children stay hidden until a script shows the panel.
    /// </summary>
    static GameObject Panel(string name) {
        GameObject panel = Place(name, 0f, 0f);
        panel.SetActive(false);
        return panel;
    }

    static Button Button(string name, GameObject parent, Action onClick) {
        GameObject owner = Place(name, 0f, 0f, parent);
        owner.AddComponent<Image>();
        Button button = owner.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static Text Text(string name, GameObject parent, string text) {
        Text created = Place(name, 0f, 0f, parent).AddComponent<Text>();
        created.text = text;
        return created;
    }

    /// <summary>
    /// Debris1 is pushed left with positive torque and Debris2 right with negative torque; both get
    /// the same upward push of 300.
    /// </summary>
    static GameObject Debris(string name, float pushX, float torque) {
        GameObject piece = Engine.Prefab(name);
        piece.AddComponent<Rigidbody2D>();
        BrickDestroing debris = piece.AddComponent<BrickDestroing>();
        Set(debris, "forceDirection", new Vector2(pushX, 300f));
        Set(debris, "torque", torque);
        return piece;
    }

    /// <summary>
    /// Pickups get a 1×1 collider and a body so they can fall and be caught by the paddle's
    /// collider.
    /// </summary>
    static GameObject Pickup<T>(string name) where T : Power, new() {
        GameObject pickup = Box(Engine.Prefab(name), 1f, 1f);
        pickup.AddComponent<Rigidbody2D>();
        pickup.AddComponent<T>();
        return pickup;
    }

    // Sets a serialized field by its name, private ones too, as the engine's loader does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
