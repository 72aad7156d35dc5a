// The host's part that Unity's editor and assets play: it fills each scene with the objects, names
// and tags that the scripts look up, and plays the animator controller's states for their behaviours.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Equal to Time.fixedDeltaTime, so one frame is one physics step for AddForce, and 50 frames
    /// make a second of game time.
    /// </summary>
    public const float FrameLength = 0.02f;
    /// <summary>
    /// The lengths are in seconds. PlayClipAtPoint destroys its one-shot object after the clip's
    /// length, so a swish object lasts 0.5 s, or 25 frames.
    /// </summary>
    public static readonly AudioClip menuTheme = new AudioClip("Menu theme", 120);
    public static readonly AudioClip levelTheme = new AudioClip("Level theme", 120);
    public static readonly AudioClip pickupSound = new AudioClip("Pickup", 0.5f);
    public static readonly AudioClip swishSound = new AudioClip("Swish", 0.5f);

    /// <summary>
    /// Rebuilt by Fill on each scene load, because the animators these states read belong to that
    /// scene's objects.
    /// </summary>
    static readonly List<AnimatorState> states = new List<AnimatorState>();
    /// <summary>
    /// Holds enemies in creation order. Level reads the first one, and Status counts those whose
    /// animator has no dead bool set. Enemy adds to this list even when it is called after the
    /// level is built.
    /// </summary>
    static readonly List<GameObject> enemies = new List<GameObject>();

    /// <summary>
    /// A static constructor runs before the first use of Host, such as Load, so Fill is subscribed
    /// before the first scene loads and then gets every later load.
    /// </summary>
    static Host()
    {
        SceneManager.sceneLoaded += Fill;
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public static void Frame()
    {
        // The engine step comes first, so a trigger or bool that a script's Update sets is entered
        // by its AnimatorState in the same frame.
        Engine.Step(FrameLength);
        PlayStates();
    }

    public static void PlayStates()
    {
        foreach (AnimatorState state in states) state.Frame();
    }

    static void Fill(Scene scene, LoadSceneMode mode)
    {
        // Cleared before building, or the states would keep playing animators of objects that
        // LoadScene has just removed. A scene with any other name gets no objects from Fill.
        states.Clear();
        enemies.Clear();
        if (scene.name == "Splash screen")
        {
            new GameObject("Logo").AddComponent<StartLogoManager>();
            Music(menuTheme, 1f);
            new GameObject("MenuButton").AddComponent<Load1stLevel>();
        }
        else if (scene.name == "1st Level")
        {
            Level();
        }
    }

    static void Level()
    {
        GameObject player = Body("Player", "Player", 0);
        Animator playerAnimator = player.AddComponent<Animator>();
        player.AddComponent<AudioSource>().clip = pickupSound;
        player.AddComponent<BetterJump>();
        Player script = player.AddComponent<Player>();
        script.jumpForce = 500;
        script.swishSound = swishSound;
        script.healthBar = new GameObject("HealthBar").AddComponent<Image>();
        script.countText = new GameObject("CoinCount").AddComponent<Text>();
        script.countFBRText = new GameObject("FBRCount").AddComponent<Text>();

        CameraForPlayer camera = new GameObject("Main Camera").AddComponent<CameraForPlayer>();
        camera.transform.position = new Vector3(0, 1, -10);
        camera.player = player.transform;
        camera.min = 0;
        camera.max = 100;
        camera.CameraPosition = 3;

        Enemy<Enemy, EndWay>(20);
        Enemy<Enemy2, EndWay2>(40);
        Enemy<Enemy3, EndWay3>(60);
        Enemy<Enemy4, EndWay4>(80);
        Enemy<Enemy5, EndWay5>(100);
        Enemy<Enemy6, EndWay6>(120);
        Enemy<Enemy7, EndWay7>(140);

        // Contacts come only from Engine.Touch and Leave, which ignore positions, so these x
        // values matter only to scripts that read them.
        Thing("Ground", "Ground", 0);
        Thing("Coin", "Coin", 4).AddComponent<CoinRotator>();
        Thing("Health", "Health", 6).AddComponent<Destroy>();
        Thing("FBRDevice", "FBRDevice", 8);
        Thing("Water", "Water", 30);
        Thing("NextLevelTrigger", "NextLevelTrigger", 150);
        Thing("Platform", "Untagged", 10).AddComponent<IgnoreCollision>();

        GameObject gameOver = new GameObject("GameOver");
        gameOver.AddComponent<Animator>();
        gameOver.AddComponent<GameOverManager>();
        GameObject congratulations = new GameObject("Congratulations");
        congratulations.AddComponent<Animator>();
        congratulations.AddComponent<CongratulationsManager>();
        Music(levelTheme, 0.6f);

        // Fill cleared the list, so this is the Enemy at x 20, and the attack and damage states
        // are played for its animator only.
        Animator enemyAnimator = enemies[0].GetComponent<Animator>();
        // Trigger states last 15 frames, or 0.3 s. The attack state has length 0, so it runs for
        // as long as its bool is set.
        states.Add(new AnimatorState(playerAnimator, "melee", new PlayerMeleeBehaviour(), 15));
        states.Add(new AnimatorState(playerAnimator, "damage", new PlayerDamageBehaviour(), 15));
        states.Add(new AnimatorState(enemyAnimator, "attack", new EnemyAttackBehaviour(), 0));
        states.Add(new AnimatorState(enemyAnimator, "damage", new EnemyDamageBehaviour(), 15));
    }

    /// <summary>
    /// Every object gets a Collider2D, because Engine.Contact delivers nothing when either side
    /// lacks one. y = 0 is the floor in Engine.Move.
    /// </summary>
    static GameObject Thing(string name, string tag, float x)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Collider2D>();
        return go;
    }

    static GameObject Body(string name, string tag, float x)
    {
        GameObject go = Thing(name, tag, x);
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    // An enemy of each type, with its child sensor at the platform's edge carrying the matching EndWay.
    public static GameObject Enemy<TEnemy, TEndWay>(float x) where TEnemy : MonoBehaviour, new() where TEndWay : MonoBehaviour, new()
    {
        // The object takes its type's name, so GameObject.Find(typeof(TEnemy).Name) finds it. When
        // two share a type, Find returns the earlier active one.
        GameObject enemy = Body(typeof(TEnemy).Name, "Enemy", x);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<TEnemy>();
        enemies.Add(enemy);
        GameObject sensor = Thing(typeof(TEndWay).Name, "Untagged", x - 5);
        sensor.AddComponent<TEndWay>();
        sensor.transform.parent = enemy.transform;
        return enemy;
    }

    // The AudioSource and its clip come before MusicContinue, whose Awake reads them.
    static void Music(AudioClip clip, float volume)
    {
        GameObject music = new GameObject("Music");
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        music.AddComponent<MusicContinue>();
    }

    public static string Status()
    {
        string status = "scene: " + SceneManager.GetActiveScene().name;
        GameObject player = GameObject.Find("Player");
        if (player == null) return status;
        Player script = player.GetComponent<Player>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        int alive = 0;
        foreach (GameObject enemy in enemies)
        {
            if (!enemy.GetComponent<Animator>().GetBool("dead")) alive++;
        }
        return status + " | player " + body.position + " velocity " + body.velocity + " | health " + Player.health
            + " bar " + script.healthBar.fillAmount + " | coins" + script.countText.text + " FBR" + script.countFBRText.text
            + " | enemies alive " + alive;
    }
}

// One state of the animator controller with its behaviour. A trigger state is entered when its
// trigger is set, consumes it and lasts a number of frames; a bool state (length 0) lasts while the
// bool is set.
public class AnimatorState
{
    readonly Animator animator;
    readonly string parameter;
    readonly StateMachineBehaviour behaviour;
    readonly int length;
    /// <summary>
    /// -1 while outside the state; otherwise, the number of OnStateMove calls made since entry.
    /// </summary>
    int frame = -1;

    public AnimatorState(Animator animator, string parameter, StateMachineBehaviour behaviour, int length)
    {
        this.animator = animator;
        this.parameter = parameter;
        this.behaviour = behaviour;
        this.length = length;
    }

    /// <summary>
    /// Worked case, length 15 with its trigger set: the first call resets the trigger, enters and
    /// moves (frame 1). Calls 2 to 15 move, so frame reaches 15, and the 16th call exits without
    /// moving. A bool state moves on each call while its bool is set, then exits, with no move, on
    /// the first call that finds the bool clear.
    /// </summary>
    public void Frame()
    {
        AnimatorStateInfo info = new AnimatorStateInfo();
        if (frame < 0 && animator.GetBool(parameter))
        {
            // Consuming the trigger keeps the state from entering again straight after it exits. A
            // trigger set while the state runs stays set and starts the state again on the call
            // after it exits.
            if (length > 0) animator.ResetTrigger(parameter);
            frame = 0;
            behaviour.OnStateEnter(animator, info, 0);
        }
        else if (frame >= 0 && (length > 0 ? frame >= length : !animator.GetBool(parameter)))
        {
            frame = -1;
            behaviour.OnStateExit(animator, info, 0);
        }
        if (frame < 0) return;
        behaviour.OnStateMove(animator, info, 0);
        frame++;
    }
}
