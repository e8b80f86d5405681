// Does the Unity player's part: builds the scene in code, as it would be laid out in Unity's editor,
// and runs a frame for each line of standard input, such as "Horizontal=1 FireGun=1".
using System;
using UnityEngine;
using UnityEngine.UI;

public class Game {

    /// <summary>
    /// Field initializers run before the constructor body, so these objects exist when it wires
    /// them. The player and enemy get the only solid (non-trigger) colliders.
    /// </summary>
    public GameObject player = Body("Player", 0, 0, 0.6f, 0.6f, false);
    public PlayerController controller;
    public FireGun gun;
    public EnemyMgr enemyMgr = new GameObject().AddComponent<EnemyMgr>();
    public SpriteRenderer box = Body("Untagged", -2, -2, 1, 1, true).AddComponent<SpriteRenderer>();
    public Text gameOverText = new GameObject().AddComponent<Text>();
    private int frame;

    public Game()
    {
        // These three templates are never passed to PlayerLoop.Load, so they stay out of the
        // scene: they get no Start or Update and no tag count. Only copies made by
        // Object.Instantiate join the scene.
        GameObject bullet = Body("Bullet", 0, 0, 0.1f, 0.1f, true);
        bullet.AddComponent<Bullet>().lifetime = 4.0f;
        GameObject ammo = Body("Ammo", 0, 0, 0.3f, 0.3f, true);
        Ammo pickup = ammo.AddComponent<Ammo>();
        pickup.lifetime = 10.0f;
        pickup.bulletAmt = 5;
        GameObject enemy = Body("Enemy", 0, 0, 0.6f, 0.6f, false);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<MovementAnimation>();
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.speed = 0.03f;
        ai.drop = ammo;

        player.AddComponent<Animator>();
        controller = player.AddComponent<PlayerController>();
        controller.speed = 0.1f;
        controller.health = 3;
        player.AddComponent<MovementAnimation>();
        gun = player.AddComponent<FireGun>();
        gun.bullet = bullet;
        gun.ammo = 10;
        player.AddComponent<PlayerHurt>();

        enemyMgr.player = player;
        enemyMgr.defaultEnemy = enemy;
        enemyMgr.maxEnemies = 3;
        enemyMgr.spawnTime = 3.0f;
        enemyMgr.spawnTimeDecrease = 0.5f;
        // The spawn points are bare Transforms, outside the scene.
        enemyMgr.SpawnLocations = new[] { At(3, 0), At(-3, 0), At(0, 3), At(0, -3) };

        box.gameObject.AddComponent<StationaryBox>();
        GameOver gameOver = new GameObject().AddComponent<GameOver>();
        gameOver.player = controller;
        gameOver.gameOverText = gameOverText;
        gameOverText.text = "GAME OVER";
        // Hidden at start; Frame appends the text only while this object is active.
        gameOverText.gameObject.SetActive(false);

        // Load makes these nine objects the whole scene. The walls are thin triggers closing a
        // square: Wall(4, 0, 0.2f, 8) spans x 3.9 to 4.1 and y −4 to 4.
        PlayerLoop.Load(player, enemyMgr.gameObject, box.gameObject, gameOver.gameObject, gameOverText.gameObject,
            Wall(4, 0, 0.2f, 8), Wall(-4, 0, 0.2f, 8), Wall(0, 4, 8, 0.2f), Wall(0, -4, 8, 0.2f));
    }

    /// <summary>
    /// The size is centred on the position. PlayerLoop sends OnTriggerEnter2D when either side is a
    /// trigger, and OnCollisionEnter2D only between two solid bodies.
    /// </summary>
    static GameObject Body(string tag, float x, float y, float width, float height, bool isTrigger)
    {
        GameObject body = At(x, y).gameObject;
        body.tag = tag;
        Collider2D collider = body.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return body;
    }

    static Transform At(float x, float y)
    {
        Transform place = new GameObject().transform;
        place.position = new Vector2(x, y);
        return place;
    }

    static GameObject Wall(float x, float y, float width, float height)
    {
        GameObject wall = Body("Untagged", x, y, width, height, true);
        wall.AddComponent<Background>();
        return wall;
    }

    public string Frame(string line)
    {
        // Clearing makes every axis not on this line read 0 through GetAxisRaw's fallback. A
        // repeated name keeps its last value, and words like "jump" are reported and skipped.
        Input.axes.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2 && float.TryParse(axis[1], out float value))
                Input.axes[axis[0]] = value;
            else
                Console.WriteLine("ignored, not Axis=value: " + word);
        }
        PlayerLoop.Frame();

        Vector3 pos = player.transform.position;
        Color color = box.color;
        // The counter rises before printing, so the first frame reads "frame 1". The counts cover
        // only active objects in the scene.
        string state = $"frame {++frame}: player ({pos.x:0.00}, {pos.y:0.00}) {player.GetComponent<Animator>().lastTrigger}, health {controller.health}, " +
            $"ammo {gun.ammo}, enemies {Count("Enemy")}, bullets {Count("Bullet")}, pickups {Count("Ammo")}, box ({color.r}, {color.g}, {color.b})";
        return gameOverText.gameObject.activeSelf ? state + "\n" + gameOverText.text : state;
    }

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    static void Main()
    {
        Game game = new Game();
        string line;
        // One frame runs per line, blank lines included, and end of input ends the loop.
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(game.Frame(line));
    }
}
