/*
 * Drives a Game through scripted input lines and checks positions, animator triggers, tag counts
 * and output text. xUnit makes a new GameTests for each test, and the Game constructor reloads
 * PlayerLoop's static scene, so each test starts from the same nine objects. Run repeats one line,
 * RunUntil waits for a condition, and SpawnEast and KillEast set up, then kill, a lone enemy east
 * of the player.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {

    readonly Game game = new Game();

    void Run(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            game.Frame(line);
    }

    /// <summary>
    /// The 200-frame cap ends a wait that never comes true, so the asserts after it fail instead of
    /// hanging.
    /// </summary>
    void RunUntil(Func<bool> done, string line = "")
    {
        for (int i = 0; i < 200 && !done(); i++)
            game.Frame(line);
    }

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    string Trigger => game.player.GetComponent<Animator>().lastTrigger;

    GameObject SpawnEast()
    {
        // Only At(3, 0) and a cap of one remain, so the next frame spawns a single enemy at (3,
        // 0).
        game.enemyMgr.SpawnLocations = new[] { game.enemyMgr.SpawnLocations[0] };
        game.enemyMgr.maxEnemies = 1;
        Run("");
        return Assert.Single(Tagged("Enemy"));
    }

    void KillEast()
    {
        GameObject enemy = SpawnEast();
        Run("Horizontal=1 FireGun=1");
        RunUntil(() => Tagged("Enemy").Length == 0);
        // No replacement may spawn. The removed enemy's transform still holds where it died, which
        // is where the drop must be.
        game.enemyMgr.maxEnemies = 0;
        Assert.Empty(Tagged("Bullet"));
        GameObject drop = Assert.Single(Tagged("Ammo"));
        Assert.Equal(enemy.transform.position, drop.transform.position);
    }

    [Fact]
    public void WalkMovesBySpeedAndFacesTheWayHeld()
    {
        Assert.StartsWith("frame 1: player (0.10, 0.00) GoRight, health 3, ammo 10", game.Frame("jump Horizontal=1"));
        foreach ((string line, string trigger) in new[] { ("Horizontal=-1", "GoLeft"), ("Vertical=1", "GoBack"),
            ("Horizontal=1 Vertical=-1", "GoForward"), ("", "Idle") })
        {
            Run(line);
            Assert.Equal(trigger, Trigger);
        }
        // Steps of 0.1 sum to x +0.1 −0.1 +0.1 and y +0.1 −0.1, ending at (0.1, 0).
        Assert.Equal(0.1f, game.player.transform.position.x, 4);
        Assert.Equal(0.0f, game.player.transform.position.y, 4);
    }

    [Fact]
    public void FireGunShootsOneBulletPerPressTheWayThePlayerFaces()
    {
        game.enemyMgr.maxEnemies = 0;
        game.gun.ammo = 2;
        // Two held frames count as one press. With ammo 2, this and the later press empty the gun.
        Run("FireGun=1", 2);
        Run("Horizontal=1");
        Run("Horizontal=1 FireGun=1");
        GameObject[] bullets = Tagged("Bullet");
        Assert.Equal(2, bullets.Length);
        Assert.Equal(Quaternion.AngleAxis(90, Vector3.back), bullets[0].transform.rotation);
        Assert.Equal(Quaternion.AngleAxis(0, Vector3.back), bullets[1].transform.rotation);
        Run("", 10);
        Assert.Equal(-0.3f - 13 * 0.05f, bullets[0].transform.position.y, 4);
        // The second shot left from the player at x 0.2, after two frames of Horizontal=1. The
        // expected position adds a 0.2 offset and 10 frames at 0.05.
        Assert.Equal(0.2f + 0.2f + 10 * 0.05f, bullets[1].transform.position.x, 4);
        // A 4.0 s lifetime is 40 frames at the stub's 0.1 s, and both bullets are now older than
        // that.
        Run("", 35);
        Assert.Empty(Tagged("Bullet"));
        Run("FireGun=1");
        Assert.Empty(Tagged("Bullet"));
    }

    [Fact]
    public void WallsRemoveBulletsThatReachThem()
    {
        game.enemyMgr.maxEnemies = 0;
        Run("Horizontal=1", 20);
        Run("Horizontal=1 FireGun=1");
        // 34 frames is under the 40-frame lifetime, so only the east wall can have removed the
        // bullet.
        Run("", 33);
        Assert.Empty(Tagged("Bullet"));
    }

    [Fact]
    public void EnemyMgrSpawnsWavesUpToMaxEnemies()
    {
        Run("");
        GameObject first = Assert.Single(Tagged("Enemy"));
        Assert.Contains(game.enemyMgr.SpawnLocations, spawn => spawn.position.Equals(first.transform.position));
        Assert.Same(game.player, first.GetComponent<EnemyAI>().target);
        // spawnTime is expected to drop 0.5 per spawn from 3.0. 30 frames of 0.1 s cover the 2.5 s
        // and 2.0 s waits, and the last 15 frames show the cap of 3 holds.
        Assert.Equal(2.5f, game.enemyMgr.spawnTime);
        Run("", 30);
        Assert.Equal(2, Tagged("Enemy").Length);
        Assert.Equal(2.0f, game.enemyMgr.spawnTime);
        Run("", 30);
        Assert.Equal(3, Tagged("Enemy").Length);
        Run("", 15);
        Assert.Equal(3, Tagged("Enemy").Length);
        Assert.Equal(1.5f, game.enemyMgr.spawnTime);
    }

    [Fact]
    public void EnemyChasesItsTargetFacingTheWayItGoesAndStaysOnIt()
    {
        GameObject enemy = SpawnEast();
        Animator anim = enemy.GetComponent<Animator>();
        Run("", 2);
        // Two frames at speed 0.03 toward the player at the origin take x from 3 to 2.94.
        Assert.Equal(3 - 2 * 0.03f, enemy.transform.position.x, 4);
        Assert.Equal("GoLeft", anim.lastTrigger);
        GameObject target = new GameObject();
        enemy.GetComponent<EnemyAI>().target = target;
        target.transform.position = enemy.transform.position + new Vector2(0, 1);
        Run("", 2);
        Assert.Equal("GoBack", anim.lastTrigger);
        target.transform.position = enemy.transform.position;
        Run("");
        Assert.Equal(target.transform.position, enemy.transform.position);
    }

    [Fact]
    public void BulletKillsEnemyWhichDropsAmmoThatLastsItsLifetime()
    {
        KillEast();
        Run("", 105);
        Assert.Empty(Tagged("Ammo"));
    }

    [Fact]
    public void TouchingAmmoAddsItsBulletsToTheGun()
    {
        KillEast();
        RunUntil(() => game.gun.ammo > 9, "Horizontal=1");
        // One round fired leaves 9, and the pickup adds its 5.
        Assert.Equal(14, game.gun.ammo);
        Assert.Empty(Tagged("Ammo"));
    }

    [Fact]
    public void EnemyTouchingPlayerHurtsHimAndIsReplaced()
    {
        GameObject enemy = SpawnEast();
        RunUntil(() => game.controller.health < 3);
        Assert.Equal(2, game.controller.health);
        Assert.NotSame(enemy, Assert.Single(Tagged("Enemy")));
    }

    [Fact]
    public void GameOverAtNoHealthStopsThePlayer()
    {
        game.controller.health = 1;
        SpawnEast();
        RunUntil(() => game.controller.health <= 0);
        Run("");
        Assert.EndsWith("\nGAME OVER", game.Frame("Horizontal=1"));
        Assert.Equal(0.0f, game.player.transform.position.x);
    }

    [Fact]
    public void BoxTurnsGreenWhenEntered()
    {
        game.enemyMgr.maxEnemies = 0;
        RunUntil(() => game.box.color.r == 0, "Horizontal=-1 Vertical=-1");
        Assert.Equal(new Color(0, 1, 0), game.box.color);
    }
}
