/*
 * Exercises the gameplay scene, which the constructor starts and runs for 0.1 s so each test
 * begins with the first enemy present. Most tests advance time with WaitFor, whose condition is
 * evaluated each 0.02 s step and doubles as a per-frame hook: KillAll runs inside it to clear
 * enemies as they start, while the condition records spawned clones, wave texts or shown waves.
 * The hit set, shared across one test's calls, sends each enemy its two EnemyDied messages only
 * once, so waves advance as if every enemy took two rockets. Results are read from positions,
 * texture and text names, animation states, GUI draws and the loaded level index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// D_Scene1-GamePlay: the spawner, the wave steps, the tank, rockets and the enemies' animations.
public class SpawnerTests : Play
{
    /// <summary>
    /// Enemies already sent their kill messages; a false result from Add keeps KillAll from sending
    /// them again.
    /// </summary>
    readonly HashSet<GameObject> hit = new HashSet<GameObject>();

    public SpawnerTests()
    {
        Start("D_Scene1-GamePlay");
        Wait(.1f);
    }

    // Every live enemy but the spared one takes the two rocket hits that kill it, once it has started.
    void KillAll(string spared = null)
    {
        // An enemy with an EnemyAnimationController qualifies only once its anim field is set;
        // enemies without that component always qualify. Add is the last test in the filter, so
        // spared or not-yet-started enemies stay unmarked and can be killed on a later call.
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")
            .Where(e => e.name != spared && (!e.GetComponent<EnemyAnimationController>() || e.GetComponent<EnemyAnimationController>().anim) && hit.Add(e)))
            for (int i = 0; i < 2; i++) enemy.SendMessage("EnemyDied", false);
    }

    /// <summary>
    /// Filters Engine.Objects by name only, so inactive clones are included, unlike Count.
    /// </summary>
    static List<GameObject> Spawned() { return Engine.Objects.Where(go => go.name == "EnemySoldier(Clone)").ToList(); }

    [Fact]
    public void EnemiesSpawnInTurnAndEachClearedWaveBringsTwoMore()
    {
        var seen = new List<GameObject>();
        // Returning false makes WaitFor run the full timeout, while each new clone is appended
        // once in order of first sight.
        System.Func<bool> watch = () => { seen.AddRange(Spawned().Except(seen)); return false; };
        WaitFor(watch, 13);
        // The first wave's four clones appear at spawn points 1 to 4, in that order.
        Assert.Equal(new[] { "SpawnPoint1", "SpawnPoint2", "SpawnPoint3", "SpawnPoint4" }.Select(p => Go(p).transform.position),
            seen.Select(s => s.transform.position));
        Assert.True(WaitFor(() => { KillAll(); return TextOf("SpawnText") == " Wave Completed\t1"; }, 20));
        seen.Clear();
        WaitFor(watch, 26);
        // The second wave brings six, two more than the first.
        Assert.Equal(6, seen.Count);
    }

    [Fact]
    public void AWaveClearedBeforeItsLastSpawnSpawnsTheRestAtOnce()
    {
        KillAll();
        // Killing the first clone at once leaves, within three seconds, a single clone not yet
        // hit, placed at SpawnPoint2, while the wave text stays empty.
        Assert.True(WaitFor(() => Spawned().Count == 1 && !hit.Contains(Spawned()[0]), 3));
        Assert.Equal(Go("SpawnPoint2").transform.position, Spawned()[0].transform.position);
        Assert.Equal("", TextOf("SpawnText"));
    }

    [Fact]
    public void AfterTheLastWaveTheMissionIsAccomplishedAndTheLevelReloads()
    {
        var spawning = Go("EnemySpawning");
        var text = Go("SpawnText").guiText;
        var said = new HashSet<string>();
        // Every text shown is collected while waves are cleared; a new EnemySpawning object marks
        // the reload.
        Assert.True(WaitFor(() => { KillAll(); said.Add(text.text); return Go("EnemySpawning") != spawning; }, 40));
        Assert.Equal(new[] { "", " Wave Completed\t1", " Wave Completed\t2", " Mission Accomplished\tReloading Level " }, said);
        // The reload lands on build index 2.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void WithNoHealthLeftTheMissionFailsAndTheLevelReloads()
    {
        var spawning = Go("EnemySpawning");
        // Damage 100 equals the health the base constructor sets, so this message alone brings
        // health to zero.
        Do("send Player Damage 100");
        Assert.Equal(" Mission Failed You Died Reloading Level ", TextOf("SpawnText"));
        Wait(1.1f);
        Assert.NotSame(spawning, Go("EnemySpawning"));
        // After 1.1 s a new EnemySpawning object exists and health is back at 100.
        Assert.Equal(100, PlayerHealth.health);
    }

    [Fact]
    public void TheWaveManagerShowsEachWaveOnceInTurnAndStopsAfterTheLast()
    {
        var waves = new[] { Go("Wave1"), Go("Wave2"), Go("Wave3") };
        var shown = new List<string>();
        var since = new List<float>();
        WaitFor(() =>
        {
            string now = string.Join(",", waves.Where(w => w.activeSelf).Select(w => w.name));
            // An entry is added only when the comma-joined set of active waves changes, with its
            // time, so four entries are Wave1, Wave2, Wave3, then none.
            if (shown.Count == 0 || shown.Last() != now) { shown.Add(now); since.Add(Time.time); }
            KillAll();
            return shown.Count == 4;
        }, 60);
        Wait(2);
        Assert.Equal(new[] { "Wave1", "Wave2", "Wave3", "" }, shown);
        // Each wave stays until its enemies are cleared, then half a second more.
        for (int i = 1; i < since.Count; i++) Assert.True(since[i] - since[i - 1] > .5f);
        Assert.DoesNotContain(waves, w => w.activeSelf);
        // WaveNum stays at 2 after the last of the three waves, and no out-of-range error is
        // logged.
        Assert.Equal(2, WaveManager.WaveNum);
        Assert.False(Logged("IndexOutOfRangeException"));
    }

    [Fact]
    public void WithOneEnemyLeftReinforcementsFollowTheSiren()
    {
        Assert.True(WaitFor(() => { if (Active("Wave2")) return true; KillAll(); return false; }, 30));
        // With Wave2 active, every enemy but Wave2Soldier2 is killed, leaving one, until the siren
        // plays.
        Assert.True(WaitFor(() => { KillAll("Wave2Soldier2"); return Sounds("Wave2", "Siren"); }, 20));
        Assert.True(Sounds("Radio", "Enforcements"));
        Assert.False(Active("Reinforcements"));
        Wait(2.1f);
        // Reinforcements stays inactive at the siren; the soldier appears after 2.1 s.
        Assert.True(Active("ReinforcementSoldier"));
    }

    [Fact]
    public void TheWaveIntroHidesItsEnemiesUntilProceed()
    {
        // Before Proceed the intro is shown and the wave's soldier hidden.
        Assert.False(Active("Wave1Soldier"));
        Assert.True(Active("Intro"));
        Do("send Wave1 Proceed");
        Assert.False(Active("Intro"));
        Assert.True(Active("Wave1Soldier"));
    }

    [Fact]
    public void TheTankDrivesFiresAndDiesOnItsSecondRocket()
    {
        var tank = Go("EnemyTank");
        Assert.True(WaitFor(() => tank.transform.position == new Vector3(0, 1, 25), 5));
        Assert.True(Get<Enemy>("EnemyTank").isShootingAvailable);
        // A direction z below -0.99 means the turret points almost straight along negative z.
        Assert.True(Get<LookTowards>("Turret")._direction.z < -.99f);
        Assert.True(WaitFor(() => Sounds("EnemyTank", "fireSound"), 2));
        Assert.True(Count("EnemyBullet(Clone)") > 0);
        // A rocket reaches the tank within 0.7 s, and the first hit swaps in the half-health
        // sprite.
        Do("click FireButton", "wait 0.7");
        Assert.True(Sounds("EnemyTank", "BulletHitSound"));
        var bar = tank.transform.FindChild("EnemyHealthBar").GetComponent<SpriteRenderer>();
        Assert.Equal("HalfHealth", bar.sprite.name);
        Assert.True(Active("BloodSplash"));
        Do("wait 0.5", "click FireButton", "wait 0.7");
        Assert.True(Sounds("EnemyTank", "DieSound"));
        // The second hit plays the die sound and clears the health sprite.
        Assert.Null(bar.sprite);
        Wait(1);
        // Within one second of death the tag is cleared, Enemy and the turret are disabled, both
        // body parts take the burnt material, one explosion is spawned and enemy bullets are
        // removed.
        Assert.Equal("", tank.tag);
        Assert.False(Get<Enemy>("EnemyTank").enabled);
        Assert.Equal("BurntTank", Go("Body1").renderer.material.name);
        Assert.Equal("BurntTank", Go("Body2").renderer.material.name);
        Assert.False(Get<LookTowards>("Turret").enabled);
        Assert.Equal(1, Count("TankExplosion(Clone)"));
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Wait(2.1f);
        // The tank object is gone after another 2.1 s.
        Assert.Null(Go("EnemyTank"));
    }

    [Fact]
    public void EnemyAnimationStatesAndTheMovingEnemysAdvanceAndReturn()
    {
        // Each pair maps an ApplyAnimation argument to the clip that should play, e.g. Dying plays
        // Die.
        foreach (var state in new[] { "Firing:Fire", "Idle:Idle", "Dying:Die" })
        {
            Do("send EnemySoldier(Clone) ApplyAnimation " + state.Split(':')[0]);
            Assert.Equal(state.Split(':')[1], Playing("EnemySoldier(Clone)"));
        }
        Do("send Wave1 Proceed", "wait 0.1");
        Assert.Equal("MoveTo", Playing("Wave1Soldier"));
        Assert.True(Go("Wave1Soldier").transform.position.x > -3);
        Wait(2.5f);
        Assert.Equal("Fire", Playing("Wave1Soldier"));
        // Moving the player 100 units back along z makes the soldier switch to MoveBack.
        Do("move Player 0 1 -100", "wait 0.1");
        Assert.Equal("MoveBack", Playing("Wave1Soldier"));
    }

    [Fact]
    public void ADeadSoldierFiresNoMore()
    {
        Do("send Wave1 Proceed");
        Get<Enemy>("Wave1Soldier").dieInTime = 2;
        Assert.True(WaitFor(() => Sounds("Wave1Soldier", "fireSound"), 3));
        Do("send Wave1Soldier EnemyDied false", "send Wave1Soldier EnemyDied false");
        Assert.True(Sounds("Wave1Soldier", "DieSound"));
        // For 1.5 s after the two kill messages no fire sound may start.
        Assert.False(WaitFor(() => Sounds("Wave1Soldier", "fireSound"), 1.5f));
    }

    [Fact]
    public void ARocketTellsTheEnemyItHitAndExplodesOrWaitsForItsDelay()
    {
        Do("move Player -6 1 0", "click FireButton");
        // Fired from x -6, the rocket travels straight along z at 40 units per second.
        Assert.Equal(new Vector3(0, 0, 40), Go("Rocket(Clone)").rigidbody.velocity);
        Assert.True(WaitFor(() => Count("Rocket(Clone)") == 0, 2));
        Assert.Equal("Die", Playing("EnemySoldier(Clone)"));
        Assert.Equal("HalfHealth", Go("EnemySoldier(Clone)").transform.FindChild("EnemyHealthBar").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, Count("Explosion(Clone)"));
        // After the rocket is gone its trail remains with no parent.
        Assert.Null(Go("Trail").transform.parent);
        // A 1.5 s destroyDelay on the prefab's Projectile keeps the next rocket alive after its
        // hit: 0.6 s after firing it remains with no explosion, and one second later the explosion
        // appears.
        Get<WeaponScript>("Launcher").bullet.GetComponent<Projectile>().destroyDelay = 1.5f;
        Do("wait 2", "click FireButton", "wait 0.6");
        Assert.True(Sounds("EnemySoldier(Clone)", "DieSound"));
        Assert.Equal(1, Count("Rocket(Clone)"));
        Assert.Equal(0, Count("Explosion(Clone)"));
        Wait(1);
        Assert.Equal(1, Count("Explosion(Clone)"));
    }

    [Fact]
    public void TheTankChasesWhileThePlayerIsInSight()
    {
        Assert.True(Get<EnemyAI>("EnemyTank").isChasing);
        Do("move Player 0 1 -100");
        Assert.False(Get<EnemyAI>("EnemyTank").isChasing);
    }

    [Fact]
    public void TheRadarDrawsItsBackgroundAndABlipForEachEnemyAndFriendly()
    {
        Assert.True(WaitFor(() => Go("EnemyTank").transform.position.z == 25, 5));
        // The radar background is drawn at x 0 and y 720 - 192 = 528.
        Assert.Contains(Engine.GuiDraws, d => d.texture.name == "radarBG" && d.rect.x == 0 && d.rect.y == 720 - 192);
        var chasing = Engine.GuiDraws.Single(d => d.texture.name == "blipChasing");
        Assert.Equal(96, chasing.rect.x, 2);
        // With the tank at z 25, the chasing blip is at x 96 and y 624 - 25 × 0.45 = 612.75,
        // checked to two decimals.
        Assert.Equal(624 - 25 * .45f, chasing.rect.y, 2);
        // One plain blip is drawn per spawned clone.
        Assert.Equal(Spawned().Count, Engine.GuiDraws.Count(d => d.texture.name == "blip"));
        Do("load _Scene1", "wait 0.1");
        Assert.Single(Engine.GuiDraws, d => d.texture.name == "blipChasing");
        // After loading _Scene1 there is one chasing blip and three plain ones.
        Assert.Equal(3, Engine.GuiDraws.Count(d => d.texture.name == "blip"));
    }
}
