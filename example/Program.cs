// Plays the editor's part: builds the scenes in code, then plays a session in frames with input.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

static void Say(string what) => Console.WriteLine(what);

// Set before the scene loads, so the first frame's Start and Update already read it; at 100 pixels
// a unit around screen (800, 450), this point maps to world (2, 1.5).
Input.mousePosition = new(1000, 600);
Start(0);
Say($"cursor particle: {menu.particleMouse.position}");
menu.helpMenuActivate(help);
Say($"help hover: {help.played}");
menu.helpMenuDis(help);
Say($"help left: {help.played}");
menu.newGame();
Say($"new game: saved {Saved()}");
menu.chooseSceneCourPlus(1);
Say($"scene choice: {menu.anim.played}");
// Coroutine waits run only in a frame whose Time.time has reached their due time, so this long
// frame lets a delayed scene change come due.
Frame(1.1f);
// Objects made by a newly loaded scene have their Start called only in the frame after the load.
Frame();
Say($"level: player at {player.transform.position}");
// Tap releases after its frame, so this release shows as GetKeyUp only in the next frame, which is
// the D tap's frame.
Tap(KeyCode.A, 0.3f);
Say($"A: tilt {player.transform.eulerAngles.z:0.#}");
Tap(KeyCode.D, 0.3f);
Say($"D: tilt {player.transform.eulerAngles.z:0.#}");
// Held across two one-second frames: GetKeyDown is true only in the first and GetKey in both; the
// release then shows as GetKeyUp in the frame after it.
Input.Press(KeyCode.Space);
Frame(1);
Frame(1);
Say($"Space held: arrow {gm.onJumpUI.activeSelf}, fill {gm.jumpPlusArrow.fillAmount}");
Input.Release(KeyCode.Space);
Frame();
Say($"Space released: velocity {body.velocity}, arrow {gm.onJumpUI.activeSelf}");
// (0, -1) lies on the top edge of the ground box, which spans y from -2 to -1.
Touch(ground, new(0, -1));
Say($"landed: dust {SceneManager.objects.Exists(o => o.name == "Dust(Clone)")}, {animator.trigger}, armed {rocket.isGrounded}");
// Mouse (800, 250) maps to world (0, -2); a frame runs with the new position before the click, and
// the click counts only in the one frame that follows it.
Input.mousePosition = new(800, 250);
Frame();
Input.Click();
Frame();
Say($"rocket at {rocket.transform.position} clicked: velocity {body.velocity}, {animator.trigger}, armed {rocket.isGrounded}");
Tap(KeyCode.Escape);
Say($"Escape: pause {menu.windowPause.activeSelf}, time scale {Time.timeScale}");
player.transform.position = new(5.3f, 0.7f);
menu.save();
Say($"save at (5.3, 0.7): saved {Saved()}");
menu.chooseScene(1);
Frame();
Say($"level: player at {player.transform.position}");
player.transform.position = new(30, 4);
// The finish box, centred at (30, 2) and 1 high, has its top edge at y 2.5, where this contact
// lies, with the player above it.
Touch(end.GetComponent<Collider2D>(), new(30, 2.5f));
Say($"finish: {end.anim.played}, saved {Saved()}");
Frame(2.2f);
// The menu field names whichever scene builder ran last, so this tells the main menu ("Menu") from
// the level's pause menu ("Pause").
Say($"2.2 s later: {menu.gameObject.name}");
Application.quitting += () => Say("Exit: quit");
menu.Exit();

public static class Scenes
{
    // The main menu in scene 0, the pause menu in scene 1.
    public static mainMenu menu;
    /// <summary>
    /// Each field is set by the builder that makes its object and keeps that reference after a
    /// later load clears SceneManager.objects, so after a switch some may point at objects no
    /// longer in the scene.
    /// </summary>
    public static Animation help;
    public static gameManager gm;
    public static Collider2D ground;
    public static finish end;
    public static Player player;
    public static Rigidbody2D body;
    public static Animator animator;
    public static RocketBoost rocket;

    public static void Start(int scene)
    {
        SceneManager.scenes = [Menu, Level];
        SceneManager.LoadScene(scene);
        Frame();
    }

    public static void Frame(float seconds = 0.1f) => SceneManager.Frame(seconds);

    public static void Tap(KeyCode key, float seconds = 0.1f)
    {
        Input.Press(key);
        Frame(seconds);
        Input.Release(key);
    }

    public static (int, int) Saved() => (PlayerPrefs.GetInt("playerX"), PlayerPrefs.GetInt("playerY"));

    // Delivers a contact to the player and the other collider, as the physics would.
    public static void Touch(Collider2D other, Vector2 point)
    {
        ContactPoint2D[] contacts = [new() { point = point }];
        // The player's components hear the contact first, then the other object's; each collision
        // names the opposite collider.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other, contacts = contacts });
        other.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = player.GetComponent<Collider2D>(), contacts = contacts });
    }

    static T Make<T>(string name, Vector3 position = default, Transform parent = null) where T : Component, new()
    {
        // A new GameObject adds itself to SceneManager.objects, so Make places its result in the
        // scene being built.
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static void Menu()
    {
        Make<Camera>("Camera");
        menu = Make<mainMenu>("Menu");
        menu.particleMouse = new GameObject("CursorParticle").transform;
        menu.anim = menu.gameObject.AddComponent<Animation>();
        menu.animTag = "transition";
        help = Make<Animation>("HelpButton");
    }

    static void Level()
    {
        gm = Make<Camera>("Camera").gameObject.AddComponent<gameManager>();
        gm.onJumpUI = new GameObject("JumpUI");
        gm.onJumpUI.SetActive(false);
        gm.jumpPlusArrow = gm.onJumpUI.AddComponent<Image>();
        gm.bgLight = new GameObject("Light").transform;
        gm.animOnStart = gm.gameObject.AddComponent<Animation>();

        ground = Make<Collider2D>("Ground", new(0, -1.5f));
        ground.size = new(40, 1);
        ground.gameObject.AddComponent<jumpPoverxnost>();
        end = Make<finish>("Finish", new(30, 2));
        end.gameObject.AddComponent<Collider2D>().size = new(2, 1);
        end.anim = end.gameObject.AddComponent<Animation>();

        animator = Make<Animator>("PlayerRoot");
        player = Make<Player>("Player", default, animator.transform);
        body = player.gameObject.AddComponent<Rigidbody2D>();
        player.gameObject.AddComponent<Collider2D>();
        player.COM = new GameObject("COM").transform;
        player.minJumpForce = 5;
        player.maxJumpForce = 11;
        player.dustParticle = new GameObject("Dust");
        player.robo = rocket = Make<RocketBoost>("Rocket", default, animator.transform);
        rocket.offSet = -90;
        rocket.force = 4;
        rocket.shootPoint = new GameObject("ShootPoint").transform;
        rocket.shootParticle = new GameObject("Shoot");

        menu = Make<mainMenu>("Pause");
        menu.windowPause = new GameObject("PauseWindow");
        menu.windowPause.SetActive(false);
        menu.player = player.gameObject;
    }
}
