/*
 * Plays the first level through the host and checks what the game scripts do: running, jumping,
 * melee, damage, pickups, enemy patrol and chase, the camera, scene changes and the music object.
 * The constructor resets the Player statics and the input that Engine keeps, loads "1st Level" and
 * steps one frame, so every script's Start has run before a test acts. Tests drive the game with
 * Engine.SetAxis, SetButton and SetKey, with Engine.Touch and Leave, and with Host.Frame, which
 * runs Engine.Step and then the animator states. Some tests call Engine.Step and Host.PlayStates
 * separately to look between the two. Timings count frames of 0.02 s, 50 to a second.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays "1st Level" as the example builds it: frames, contacts and the animator's states
// go through the stand-in's engine duties and the example's host.
public class GameTests
{
    /// <summary>
    /// The names that Host.Enemy takes from the types, in creation order.
    /// </summary>
    static readonly string[] enemyNames = { "Enemy", "Enemy2", "Enemy3", "Enemy4", "Enemy5", "Enemy6", "Enemy7" };

    readonly GameObject player;
    readonly Player script;
    readonly Rigidbody2D body;
    readonly Animator animator;

    /// <summary>
    /// Player's statics and the Engine's input outlive scene loads and earlier tests, so they are
    /// reset before the level loads.
    /// </summary>
    public GameTests()
    {
        Player.health = 100;
        Player.nextLevelPoints = 0;
        Player.melee = false;
        Engine.SetAxis("Horizontal", 0);
        Engine.SetButton("Jump", false);
        Engine.SetKey(KeyCode.V, false);
        Host.Load("1st Level");
        Host.Frame();
        player = GameObject.Find("Player");
        script = player.GetComponent<Player>();
        body = player.GetComponent<Rigidbody2D>();
        animator = player.GetComponent<Animator>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    static string ActiveScene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void Run()
    {
        // Per the assertions, an axis of 1 gives a velocity of 10, speed 1 and a scale of 1. An
        // axis of -0.5 gives -5, speed 0.5 (the axis's size) and a mirrored scale of -1.
        Engine.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(new Vector2(10, 0), body.velocity);
        Assert.Equal(1, animator.GetFloat("speed"));
        Assert.Equal(1, player.transform.localScale.x);

        Engine.SetAxis("Horizontal", -0.5f);
        Host.Frame();
        Assert.Equal(new Vector2(-5, 0), body.velocity);
        Assert.Equal(0.5f, animator.GetFloat("speed"));
        Assert.Equal(-1, player.transform.localScale.x);
    }

    [Fact]
    public void Jump()
    {
        Engine.SetButton("Jump", true);
        Host.Frame();
        // AddForce(0, 500) over one 0.02 s step.
        Assert.Equal(10, body.velocity.y, 3);
        Assert.True(animator.GetBool("jump"));

        while (body.velocity.y >= 0) Host.Frame();
        Assert.True(animator.GetBool("land"));
        Assert.False(animator.GetBool("jump"));
    }

    [Theory]
    [InlineData(-1f, false, 1.5f)]
    [InlineData(3f, false, 1f)]
    [InlineData(3f, true, 0f)]
    public void BetterJumpAddsGravityFallingAndOnAShortJump(float velocityY, bool jumpHeld, float extraGravity)
    {
        player.transform.position = new Vector3(0, 5, 0);
        body.velocity = new Vector2(0, velocityY);
        Engine.SetButton("Jump", jumpHeld);
        Host.Frame();
        // At y = 5, Engine.Move applies gravity once, and the expected value adds extraGravity
        // times more. Falling at -1 gives -1 - 0.1962 × 2.5 = -1.4905. Rising at 3 with jump
        // released gives 3 - 0.1962 × 2 = 2.6076. With jump held, only Move's 0.1962 is taken off.
        Assert.Equal(velocityY - 9.81f * Host.FrameLength * (1 + extraGravity), body.velocity.y, 4);
    }

    [Fact]
    public void NoJumpAndNoMeleeInTheAir()
    {
        player.transform.position = new Vector3(0, 5, 0);
        body.velocity = new Vector2(0, 3);
        Engine.SetButton("Jump", true);
        Engine.SetKey(KeyCode.V, true);
        Host.Frame();
        Assert.False(animator.GetBool("jump"));
        Assert.False(Player.melee);
        Assert.True(body.velocity.y < 3);
    }

    [Fact]
    public void MeleeKillsEachEnemyTouchedInTheMeleeState()
    {
        // All seven enemies are placed beside the player at x 0, within the reach of 2 at which
        // they attack, and two frames let them start.
        foreach (string name in enemyNames) GameObject.Find(name).transform.position = new Vector3(1, 0, 0);
        Frames(2);
        Engine.SetKey(KeyCode.V, true);
        // Engine.Step alone runs the scripts without the animator states. So the melee trigger is
        // set and the swish object exists, but the state has not yet been entered.
        Engine.Step(Host.FrameLength);
        Assert.True(animator.GetBool("melee"));
        AudioSource swish = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        Assert.Same(Host.swishSound, swish.clip);
        Assert.Equal(player.transform.position, swish.transform.position);

        // Entering the melee state sets Player.melee. While the state lasts, run input leaves the
        // velocity at 0.
        Host.PlayStates();
        Assert.True(Player.melee);
        Engine.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(0, body.velocity.x);

        foreach (string name in enemyNames)
        {
            GameObject enemy = GameObject.Find(name);
            Engine.Touch(player, enemy);
            Assert.True(enemy.GetComponent<Animator>().GetBool("damage"));
        }
        // Each strike also met an attacking enemy; a dead one attacks no more.
        Player.health = 100;
        Host.Frame();
        foreach (string name in enemyNames)
        {
            GameObject enemy = GameObject.Find(name);
            Assert.True(enemy.GetComponent<Animator>().GetBool("dead"));
            Engine.Touch(player, enemy);
        }
        Assert.Equal(100, Player.health);
        // The sprites are still there 244 frames after the frame of the kill and gone 10 frames
        // later, about 5 s on.
        Frames(244);
        Assert.True(GameObject.Find("Enemy").GetComponent<SpriteRenderer>() != null);
        Frames(10);
        foreach (string name in enemyNames)
        {
            Assert.True(GameObject.Find(name).GetComponent<SpriteRenderer>() == null);
        }
    }

    [Fact]
    public void EnemyTouchedOutsideTheMeleeStateKeepsItsHealth()
    {
        GameObject enemy = GameObject.Find("Enemy");
        // Outside the melee state, a contact does the enemy no harm.
        Engine.Touch(player, enemy);
        Host.Frame();
        Assert.False(enemy.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void PlayerHurtByAnAttackingEnemyAndByWater()
    {
        GameObject enemy = GameObject.Find("Enemy3");
        enemy.transform.position = new Vector3(1, 0, 0);
        Frames(2);
        Assert.True(enemy.GetComponent<Animator>().GetBool("attack"));

        Engine.SetAxis("Horizontal", 1);
        // A contact with an attacking enemy takes 20 health and sets the damage trigger at once.
        // The bar follows on the next frame as health / 100, so 80 gives 0.8.
        Engine.Touch(player, enemy);
        Assert.Equal(80, Player.health);
        Assert.True(animator.GetBool("damage"));
        Host.Frame();
        Assert.Equal(0.8f, script.healthBar.fillAmount, 4);
        // The damage state stops the run on the floor.
        Assert.Equal(0, body.velocity.x);

        Engine.Touch(player, GameObject.Find("Water"));
        Host.Frame();
        Assert.Equal(0, Player.health);
        Assert.Equal(0, script.healthBar.fillAmount);
        Assert.True(animator.GetBool("dead"));

        // Past the damage states, input is still ignored.
        Engine.SetButton("Jump", true);
        // 40 frames run well past the 15-frame damage state, yet a held jump still moves nothing.
        Frames(40);
        Assert.Equal(new Vector2(0, 0), body.velocity);
    }

    [Fact]
    public void Pickups()
    {
        GameObject health = GameObject.Find("Health");
        GameObject coin = GameObject.Find("Coin");
        GameObject device = GameObject.Find("FBRDevice");
        AudioSource audio = player.GetComponent<AudioSource>();
        Player.health = 30;
        // 30 + 50 = 80. The pickup is destroyed at the end of the next frame.
        Engine.Touch(player, health);
        Assert.Equal(80, Player.health);
        Host.Frame();
        Assert.True(health == null);

        // Setting time to 1 shows the pickup sound restarting, because Play puts time back to 0.
        audio.time = 1;
        Engine.Touch(player, coin);
        Assert.False(coin.activeSelf);
        Assert.True(audio.isPlaying);
        Assert.Equal(0, audio.time);
        Assert.Equal(" 1", script.countText.text);
        // A reactivated coin counts again. The count text carries a leading space.
        coin.SetActive(true);
        Engine.Touch(player, coin);
        Assert.Equal(" 2", script.countText.text);

        audio.time = 1;
        Engine.Touch(player, device);
        Assert.False(device.activeSelf);
        Assert.Equal(0, audio.time);
        Assert.Equal(" 1", script.countFBRText.text);
    }

    [Fact]
    public void HealthPickupTakesOnlyThePlayerAndHealthStaysAt100()
    {
        GameObject health = GameObject.Find("Health");
        // A contact with anything but the player leaves the health pickup in place.
        Engine.Touch(health, GameObject.Find("Ground"));
        Host.Frame();
        Assert.True(health != null);

        // 80 + 50 is held at 100, and the bar is full.
        Player.health = 80;
        Engine.Touch(player, health);
        Host.Frame();
        Assert.Equal(100, Player.health);
        Assert.Equal(1, script.healthBar.fillAmount);
    }

    [Fact]
    public void CoinSpinsHalfATurnASecondWhateverTheFrameLength()
    {
        Transform coin = GameObject.Find("Coin").transform;
        float start = coin.eulerAngles.y;
        Frames(25);
        // 25 frames are 0.5 s and turn the coin 90°. One 0.5 s step turns it 90° more, so the turn
        // follows deltaTime at 180° a second.
        Assert.Equal(start + 90, coin.eulerAngles.y, 3);
        Engine.Step(0.5f);
        Assert.Equal(start + 180, coin.eulerAngles.y, 3);
    }

    [Theory]
    [InlineData(typeof(Enemy), typeof(EndWay))]
    [InlineData(typeof(Enemy2), typeof(EndWay2))]
    [InlineData(typeof(Enemy3), typeof(EndWay3))]
    [InlineData(typeof(Enemy4), typeof(EndWay4))]
    [InlineData(typeof(Enemy5), typeof(EndWay5))]
    [InlineData(typeof(Enemy6), typeof(EndWay6))]
    [InlineData(typeof(Enemy7), typeof(EndWay7))]
    public void EnemyPatrolsChasesAttacksAndTurnsAtTheEdge(System.Type enemyType, System.Type endWayType)
    {
        GameObject enemy = GameObject.Find(enemyType.Name);
        Rigidbody2D enemyBody = enemy.GetComponent<Rigidbody2D>();
        MonoBehaviour enemyScript = enemy.GetComponent<MonoBehaviour>();
        FieldInfo speed = enemyType.GetField("speed");
        FieldInfo facingLeft = enemyType.GetField("facingLeft");
        // Another enemy of the type, far off, keeps its own body, animator, speed and facing.
        GameObject other = (GameObject)typeof(Host).GetMethod("Enemy").MakeGenericMethod(enemyType, endWayType)
            .Invoke(null, new object[] { -1000f });

        // Patrol, walking away from a player just out of reach: an idle of 3 to 7 s, then a walk of
        // 10 to 14 s at 3 to 7.
        player.transform.position = new Vector3(enemy.transform.position.x - 10.5f, 0, 0);
        speed.SetValue(enemyScript, 0f);
        facingLeft.SetValue(enemyScript, false);
        float idle = 0;
        // Counts idle time frame by frame until a walk speed is chosen. The ranges leave 0.05 s
        // either side for frame steps.
        for (; (float)speed.GetValue(enemyScript) == 0; idle += Host.FrameLength) Host.Frame();
        Assert.InRange(idle, 2.95f, 7.05f);
        float walkSpeed = (float)speed.GetValue(enemyScript);
        Assert.InRange(walkSpeed, 3, 7);
        Host.Frame();
        Assert.Equal(walkSpeed, enemyBody.velocity.x);
        // Starts at one frame, counting the frame just stepped at the chosen speed.
        float walk = Host.FrameLength;
        for (; (float)speed.GetValue(enemyScript) != 0; walk += Host.FrameLength) Host.Frame();
        Assert.InRange(walk, 9.95f, 14.05f);

        // Chase at 5 toward a player within 10 across, facing it; attack and stand within 2.
        player.transform.position = new Vector3(enemy.transform.position.x - 6, 0, 0);
        Frames(3);
        Assert.Equal(-5, enemyBody.velocity.x);
        Assert.Equal(-1, enemy.transform.localScale.x);
        player.transform.position = new Vector3(enemy.transform.position.x + 6, 0, 0);
        Frames(3);
        Assert.Equal(5, enemyBody.velocity.x);
        Assert.Equal(1, enemy.transform.localScale.x);
        player.transform.position = new Vector3(enemy.transform.position.x + 1, 0, 0);
        Frames(3);
        Assert.True(enemy.GetComponent<Animator>().GetBool("attack"));
        Assert.Equal(0, enemyBody.velocity.x);

        // The sensor turns the enemy when it leaves the Ground, and only then.
        GameObject sensor = GameObject.Find(endWayType.Name);
        bool before = (bool)facingLeft.GetValue(enemyScript);
        // Leaving Water must not turn the enemy, and leaving Ground must. The far enemy's facing
        // stays true throughout.
        Engine.Leave(sensor, GameObject.Find("Water"));
        Assert.Equal(before, (bool)facingLeft.GetValue(enemyScript));
        Engine.Leave(sensor, GameObject.Find("Ground"));
        Assert.Equal(!before, (bool)facingLeft.GetValue(enemyScript));
        Assert.True((bool)facingLeft.GetValue(other.GetComponent<MonoBehaviour>()));
    }

    [Fact]
    public void AttackAndDamageStatesHoldEnemyStill()
    {
        Rigidbody2D enemyBody = GameObject.Find("Enemy").GetComponent<Rigidbody2D>();
        Animator enemyAnimator = enemyBody.GetComponent<Animator>();
        Host.Frame();
        // Enemy is walking after the constructor's frame and this one. Playing the states alone,
        // with no frame, must zero its velocity, first for the attack bool and then for the damage
        // trigger.
        Assert.NotEqual(0, enemyBody.velocity.x);
        enemyAnimator.SetBool("attack", true);
        Host.PlayStates();
        Assert.Equal(0, enemyBody.velocity.x);

        enemyAnimator.SetBool("attack", false);
        Host.Frame();
        Assert.NotEqual(0, enemyBody.velocity.x);
        enemyAnimator.SetTrigger("damage");
        Host.PlayStates();
        Assert.Equal(0, enemyBody.velocity.x);
    }

    [Theory]
    [InlineData(5f, 8f)]
    [InlineData(-50f, 3f)]
    [InlineData(500f, 103f)]
    public void CameraFollowsThePlayerBetweenItsLimits(float playerX, float cameraX)
    {
        // Worked cases: camera x is the player's x held within 0 and 100, plus 3, so 5 gives 8,
        // -50 gives 3 and 500 gives 103. y and z stay as Level set them.
        player.transform.position = new Vector3(playerX, 0, 0);
        Host.Frame();
        Assert.Equal(new Vector3(cameraX, 1, -10), GameObject.Find("Main Camera").transform.position);
    }

    [Fact]
    public void GameOverReloadsTheLevelAfterItsDelay()
    {
        Player.health = 0;
        Host.Frame();
        Assert.True(GameObject.Find("GameOver").GetComponent<Animator>().GetBool("GameOver"));
        Frames(244);
        // player still refers to the old object, and once the reload removes it, Object's == reads
        // it as null.
        Assert.True(player != null);
        Frames(10);
        Assert.True(player == null);
        Assert.Equal("1st Level", ActiveScene());
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(100, Player.health);
    }

    [Fact]
    public void LevelWonLoadsTheSplashScreenAfterItsDelay()
    {
        Player.health = 50;
        // The trigger adds a point at once. Congratulations is set on the next frame, and about 5
        // s later the splash screen loads with the statics reset.
        Engine.Touch(player, GameObject.Find("NextLevelTrigger"));
        Assert.Equal(1, Player.nextLevelPoints);
        Host.Frame();
        Assert.True(GameObject.Find("Congratulations").GetComponent<Animator>().GetBool("Congratulations"));
        Frames(244);
        Assert.Equal("1st Level", ActiveScene());
        Frames(10);
        Assert.Equal("Splash screen", ActiveScene());
        Assert.Equal(100, Player.health);
        Assert.Equal(0, Player.nextLevelPoints);
    }

    [Fact]
    public void StartLogoLoadsTheFirstLevelAfter5AndAHalfSeconds()
    {
        Host.Load("Splash screen");
        // 270 frames are 5.4 s and 280 are 5.6 s, so the load falls between them.
        Frames(270);
        Assert.Equal("Splash screen", ActiveScene());
        Frames(10);
        Assert.Equal("1st Level", ActiveScene());
    }

    [Fact]
    public void MenuButtonLoadsOptions()
    {
        Host.Load("Splash screen");
        GameObject.Find("MenuButton").GetComponent<Load1stLevel>().LoadScene();
        // Fill builds nothing for Options; only the active scene's name shows the load.
        Assert.Equal("Options", ActiveScene());
    }

    [Fact]
    public void MusicContinuesAcrossScenes()
    {
        // Destroy with no delay is due at once, so a step of 0 removes the constructor's music
        // object without game time passing. The splash screen then makes the first MusicContinue.
        UnityEngine.Object.Destroy(MusicContinue.Instance.gameObject);
        Engine.Step(0);
        Host.Load("Splash screen");
        MusicContinue music = MusicContinue.Instance;
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.Same(Host.menuTheme, source.clip);
        Assert.True(source.isPlaying);

        // Another scene's copy with another clip hands it over and restarts the music.
        source.time = 2;
        // The level's own music object carries the level theme at 0.6. The kept instance takes
        // both, restarts at 0 and stays the Instance.
        Host.Load("1st Level");
        Host.Frame();
        Assert.True(music != null);
        Assert.Same(music, MusicContinue.Instance);
        Assert.Same(Host.levelTheme, source.clip);
        Assert.Equal(0.6f, source.volume);
        Assert.Equal(0, source.time);

        // A copy with the same clip restarts nothing and removes itself.
        source.time = 2;
        // A copy made by hand with the level's clip and a different volume.
        GameObject copy = new GameObject("Music");
        AudioSource copySource = copy.AddComponent<AudioSource>();
        copySource.clip = Host.levelTheme;
        copySource.volume = 0.1f;
        copy.AddComponent<MusicContinue>();
        Host.Frame();
        Assert.Equal(2, source.time);
        Assert.Equal(0.6f, source.volume);
        Assert.True(copy == null);
    }

    [Fact]
    public void PlayerPassesThroughAnObjectThatIgnoresItsCollider()
    {
        GameObject platform = GameObject.Find("Platform");
        // Were the contact delivered, water would cost the player 100.
        platform.tag = "Water";
        // The test expects the platform's IgnoreCollision script to have the pair ignored, so
        // Engine.Contact delivers nothing.
        Engine.Touch(player, platform);
        Assert.Equal(100, Player.health);
    }
}
