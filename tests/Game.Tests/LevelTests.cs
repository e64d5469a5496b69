/*
 * Tests drive the _Scene1 level through the Play base class. Each test starts the scene, feeds it
 * commands (touches, clicks, moves and sent messages) and lets game time pass. It then checks
 * which objects are active, label text, textures, sounds, log lines and player preferences.
 * StartLevel, Kill, WinLevel and ShootAt are shared steps built on those commands. Most tests
 * begin with StartLevel, so the first wave's fade has cleared before anything is fired; a few call
 * Start directly to check what happens before then.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// _Scene1: the waves, the player's weapons and health, the soldiers, the friendly and the menus.
public class LevelTests : Play
{
    /// <summary>
    /// Each call looks the component up again, so a lambda given to WaitFor reads the wave
    /// manager's current state rather than a stale reference.
    /// </summary>
    static WaveManagerByCalbetix Waves() { return Get<WaveManagerByCalbetix>("WaveManager"); }

    // The level, played until the first wave may be fought.
    static void StartLevel()
    {
        Start("_Scene1");
        // WaitFor returns whether the condition came true in time, and asserting it makes a level
        // whose fade never clears fail here rather than in a later step.
        Assert.True(WaitFor(() => Waves().FadeClear));
    }

    static void Kill(params string[] soldiers)
    {
        // HealthDamage 100 takes a soldier from full health to zero in one message, where the
        // health-bar test below needs two hits of 50.
        foreach (var soldier in soldiers) Do("send " + soldier + " HealthDamage 100");
    }

    // Both waves cleared.
    static void WinLevel()
    {
        StartLevel();
        Kill("Soldier1", "Soldier2", "Soldier3");
        // Killing the first three ends wave 1, and Soldier4 belongs to wave 2, so the 15-second
        // limit has to cover the transition and the new fade.
        Assert.True(WaitFor(() => Active("Soldier4") && Waves().FadeClear, 15));
        Kill("Soldier4");
        Assert.True(WaitFor(() => Active("MissionAccomplished"), 5));
    }

    [Fact]
    public void WavesFadeInCountDownAndEndInMissionAccomplished()
    {
        // PlayerLevel is stored before Start, so the level begins with it already set.
        PlayerPrefs.SetInt("PlayerLevel", 1);
        Start("_Scene1");
        // Wave 1 holds three soldiers, so the total-enemies label reads 3 before any fighting.
        Assert.Equal("3", TextOf("TotalEnemiesText"));
        Assert.Contains(Engine.GuiDraws, d => d.texture.name == "fadeTexture");
        Assert.True(WaitFor(() => Waves().FadeClear));
        Assert.True(Sounds("FaderCamera", "TakeCover"));
        Assert.Equal("Kill 3 Enemies In 30 Sec", TextOf("ObjectiveText"));
        Wait(1.5f);
        // After 1.5 seconds past the fade, the 30-second countdown label reads 28.
        Assert.Equal("00 : 28", TextOf("TimeText"));
        Kill("Soldier1");
        Wait(2.5f);
        Assert.Equal("1", TextOf("KilledEnemiesText"));
        Kill("Soldier2", "Soldier3");
        // Clearing wave 1 activates TransitionCamera, and at that point the countdown label reads
        // 00 : 00.
        Assert.True(WaitFor(() => Active("TransitionCamera")));
        Assert.Equal("00 : 00", TextOf("TimeText"));
        Assert.True(WaitFor(() => Active("Soldier4") && Waves().FadeClear, 15));
        // Go no longer finds Wave1 once wave 2 is under way, and the second objective asks for 8
        // kills.
        Assert.Null(Go("Wave1"));
        Assert.Equal("Kill 8 Enemies In 30 Sec", TextOf("ObjectiveText"));
        Kill("Soldier4");
        Assert.True(WaitFor(() => Active("MissionAccomplished"), 5));
        // Winning switches off the wave manager and the controls and stores 1 under
        // Level2Unlocked.
        Assert.False(Active("WaveManager"));
        Assert.False(Active("Controls"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));
        // No fade follows the last wave.
        Wait(5);
        Assert.False(Logged("Exception"));
        Assert.DoesNotContain(Engine.GuiDraws, d => d.texture.name == "fadeTexture");
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOverWhenTimeRunsOutOrHealthIsGone(bool timeRunsOut)
    {
        StartLevel();
        // At z = -100 the player is out of the soldiers' reach, so only the 30-second timer can
        // end the level; the 35-second limit leaves room for it. The other case takes all 100
        // health in one message.
        if (timeRunsOut) Do("move Player 0 1 -100");
        else Do("send Player Damage 100");
        Assert.True(WaitFor(() => Active("GameOverMenu"), 35));
        Assert.True(Logged("UnityAdsHelper.ShowAd"));
        Assert.False(Active("Controls"));
        Assert.False(Active("Player"));
        Assert.False(Active("WaveManager"));
        // The game-over camera takes the player's last x and z at a height of 10: (0, 10, -100)
        // after the move, or (0, 10, 0) where the player stood.
        Assert.Equal(new Vector3(0, 10, timeRunsOut ? -100 : 0), Go("GameOverCamera").transform.position);
    }

    [Fact]
    public void FireIsIgnoredUntilTheFadeClearsThenStartsTheTimer()
    {
        Start("_Scene1");
        Do("touch Fire");
        Assert.Equal(0, Count("Bullet(Clone)"));
        Assert.True(WaitFor(() => Waves().FadeClear));
        // Timer must lie within 0.1 seconds before the present, so it was set by this touch and
        // not when the fade cleared two seconds earlier; the label then reads a full 00 : 30.
        Wait(2);
        Do("touch Fire");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal("Fire", Playing("Rifle"));
        Assert.InRange(Waves().Timer, Time.time - .1f, Time.time);
        Assert.Equal("00 : 30", TextOf("TimeText"));
    }

    // The player steps in line with the soldier, at the given height, and fires.
    static void ShootAt(string target, float height)
    {
        // The player keeps z = 0 and takes the target's x, so the target lies straight along z
        // from it. Height picks the body part: 1 for the body and 1.65 for the head in the tests
        // below. The 0.1-second wait is part of the same command list.
        float x = Go(target).transform.position.x;
        Do("move Player " + x + " " + height + " 0", "touch Fire", "wait 0.1");
    }

    [Fact]
    public void ABodyShotTakesFiftyAndTurnsTheSoldierOnThePlayerTwoKill()
    {
        StartLevel();
        // Moving the friendly to z = 15 makes it Soldier1's target before the player shoots, so
        // the first hit can be seen to switch the target to the player.
        Do("move Friendly 0 1 15");
        Wait(.5f);
        var soldier = Get<EnemyScript>("Soldier1");
        Assert.Same(Go("Friendly"), Get<RayCastScript>("Soldier1").Target);
        ShootAt("Soldier1", 1);
        // One body shot takes 100 to 50, in the soldier and in its health bar alike.
        Assert.Equal(50, soldier.EnemyHealth);
        Assert.Equal(50, Get<HealthBarScript>("Soldier1").EnemyHealth);
        Assert.Same(Go("Player"), Get<RayCastScript>("Soldier1").Target);
        Assert.Equal(1, Count("Enemy(Clone)"));
        ShootAt("Soldier1", 1);
        Assert.Equal(0, soldier.EnemyHealth);
        Assert.Equal("Death", Playing("Soldier1"));
        Assert.True(soldier.BloodSplash.activeSelf);
        // The dead soldier is gone 2.5 seconds after the killing shot.
        Wait(2.5f);
        Assert.Null(Go("Soldier1"));
    }

    [Fact]
    public void AHeadShotTakesAHundredAndShowsHeadShoot()
    {
        StartLevel();
        ShootAt("Soldier1", 1.65f);
        Assert.Equal(0, Get<EnemyScript>("Soldier1").EnemyHealth);
        Assert.True(Active("HeadShoot"));
        Assert.True(Sounds("HeadShoot", "HeadShootSound"));
        Assert.True(Logged("Warning: HeadShoot"));
    }

    [Theory]
    [InlineData("")]
    [InlineData("TargetEnemy")]
    [InlineData("BarrelGroup")]
    public void ABarrelShotExplodesHurtsTheTargetEnemyAndRemovesItsGroup(string missing)
    {
        StartLevel();
        // Each case removes one piece: untagging TargetEnemy leaves the explosion no tagged enemy
        // to hurt, and unparenting the barrel takes it out of BarrelGroup.
        if (missing == "TargetEnemy") Go("TargetEnemy").tag = "Untagged";
        if (missing == "BarrelGroup") Go("Barrel").transform.parent = null;
        ShootAt("Barrel", 1);
        Assert.Null(Go("Barrel"));
        // BarrelGroup survives only when the barrel was taken out of it; otherwise the group goes
        // with the barrel.
        Assert.Equal(missing == "BarrelGroup", Go("BarrelGroup") != null);
        Assert.Equal(1, Count("Explosion(Clone)"));
        Assert.Equal(1, Count("Barrel(Clone)"));
        Assert.True(Sounds("Bullet(Clone)", "ExplosionSound"));
        // The tagged target enemy loses all 100 health, while an untagged one keeps 100; no case
        // may log an exception.
        Assert.Equal(missing == "TargetEnemy" ? 100 : 0, Get<EnemyScript>("TargetEnemy").EnemyHealth);
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void ExplosionsAndImpactsAreRemovedAfterTheirTime()
    {
        StartLevel();
        // Shooting the group rather than the barrel still sets off the explosion. The
        // Barrel(Clone) is gone within one second and the Explosion(Clone) within two.
        ShootAt("BarrelGroup", 1);
        Wait(1);
        Assert.Equal(0, Count("Barrel(Clone)"));
        Assert.Equal(1, Count("Explosion(Clone)"));
        Wait(1);
        Assert.Equal(0, Count("Explosion(Clone)"));
    }

    [Fact]
    public void ExplosionHandlerTakesItsMessagesAndDoesNothingOfItsOwn()
    {
        StartLevel();
        ShootAt("BarrelGroup", 1);
        var explosion = Go("Explosion(Clone)");
        // The log line count is taken before the two messages, so equality afterwards shows that
        // neither handler printed anything, even for an empty Collision with no collider.
        int lines = Engine.Log.Count;
        explosion.SendMessage("OnTriggerEnter", Go("Player").GetComponent<BoxCollider>());
        explosion.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal(lines, Engine.Log.Count);
        Assert.True(explosion.activeInHierarchy);
    }

    [Fact]
    public void AnEmptyClipReloadsAndFiringResumesAfterTheReloadTime()
    {
        StartLevel();
        // Five quick touches leave the rifle reloading, and the zoom button shows its onClick
        // texture during the reload.
        for (int i = 0; i < 5; i++) Do("touch Fire");
        Assert.Equal("Reload", Playing("Rifle"));
        Assert.Equal("onClick", TextureOf("ZoomButton"));
        int bullets = Count("Bullet(Clone)");
        // A touch during the reload adds no bullet.
        Do("touch Fire");
        Assert.Equal(bullets, Count("Bullet(Clone)"));
        // Put away during the reload, the rifle still reloads in its time.
        Do("touch Change", "touch Change", "touch Change", "wait 4");
        // Three Change touches bring the rifle back, since the cycle holds three weapons, and the
        // 4-second wait covers the reload.
        bullets = Count("Bullet(Clone)");
        Do("touch Fire");
        Assert.Equal("Fire", Playing("Rifle"));
        Assert.Equal(bullets + 1, Count("Bullet(Clone)"));
    }

    [Fact]
    public void TheSniperQueuesItsReloadBeginMiddlesAndEnd()
    {
        StartLevel();
        // Change selects the sniper before the two Fire touches.
        Do("touch Change", "touch Fire", "touch Fire");
        var seen = new List<AnimationState> { Go("Sniper").animation.playingState };
        // Every change of the playing state is recorded until nothing plays. CrossFadeQueued makes
        // a new copy for each queued clip, so the four Reload_2_3 entries are distinct states and
        // each one counts.
        WaitFor(() =>
        {
            var state = Go("Sniper").animation.playingState;
            if (state != seen.Last()) seen.Add(state);
            return state == null;
        });
        Assert.Equal(new[] { "Fire", "Reload_1_3", "Reload_2_3", "Reload_2_3", "Reload_2_3", "Reload_2_3", "Reload_3_3" },
            seen.Where(s => s != null).Select(s => s.name));
    }

    [Fact]
    public void ChangeCyclesTheWeaponsAndTheGunDisplay()
    {
        Start("_Scene1");
        var manager = Get<WeaponManager>("WeaponManager");
        Assert.True(Active("Rifle"));
        Assert.False(Active("Sniper"));
        Do("touch Change");
        // index starts at 0 for the rifle; one Change moves it to 1, and the sniper plays TakeIn.
        Assert.Equal(1, manager.index);
        Assert.False(Active("Rifle"));
        Assert.True(Active("Sniper"));
        Assert.Equal("TakeIn", Playing("Sniper"));
        Assert.Equal("Weapon1", TextureOf("GunDisplay"));
        // The gun display's x scale for the sniper is compared exactly, bit for bit, as a float.
        Assert.Equal(0.06198259f, Go("GunDisplay").transform.localScale.x);
        Do("touch Change");
        Assert.True(Active("Launcher"));
        Assert.Equal("Weapon2", TextureOf("GunDisplay"));
        Do("touch Change");
        // A third Change wraps index back to 0.
        Assert.Equal(0, manager.index);
        Assert.True(Active("Rifle"));
        Assert.Equal("Weapon0", TextureOf("GunDisplay"));
    }

    [Fact]
    public void ZoomShowsTheSniperScopeAndHidesTheCrosshair()
    {
        Start("_Scene1");
        // Zoom is tried with the sniper selected; aimPressed is static on WeaponScript, while
        // aimed belongs to each weapon.
        Do("touch Change", "click ZoomButton");
        Assert.Equal("offNorml", TextureOf("ZoomButton"));
        Assert.True(WeaponScript.aimPressed);
        Assert.True(Get<WeaponScript>("Sniper").aimed);
        // The scope is a GUI draw, so it shows up in Engine.GuiDraws rather than as an object.
        Assert.Contains(Engine.GuiDraws, d => d.texture.name == "scopeTexture");
        Assert.False(Active("Crosshair"));
        Do("click ZoomButton");
        Assert.Equal("onNorml", TextureOf("ZoomButton"));
        Assert.False(Get<WeaponScript>("Sniper").aimed);
        Assert.DoesNotContain(Engine.GuiDraws, d => d.texture.name == "scopeTexture");
        Assert.True(Active("Crosshair"));
    }

    [Fact]
    public void CrouchLowersThePlayerAndRaisesItBack()
    {
        Start("_Scene1");
        // Crouch moves the player from y = 1 down to 0.2, compared to three decimal places, and a
        // second click restores 1.
        Do("click Crouch");
        Assert.Equal("offNorml", TextureOf("Crouch"));
        Assert.Equal(.2f, Go("Player").transform.position.y, 3);
        Do("click Crouch");
        Assert.Equal("onNorml", TextureOf("Crouch"));
        Assert.Equal(1, Go("Player").transform.position.y, 3);
    }

    [Fact]
    public void TheHealthButtonHealsThreeTimesThenStaysPressed()
    {
        Start("_Scene1");
        Assert.Equal("3", TextOf("HealthText"));
        // 60 damage leaves 40 and one click restores 100, while the label counts the three uses
        // down from 3.
        Do("send Player Damage 60", "click Health");
        Assert.Equal(100, PlayerHealth.health);
        Assert.Equal("2", TextOf("HealthText"));
        Do("click Health", "click Health");
        Assert.Equal("0", TextOf("HealthText"));
        Assert.Equal("ButtonClicked", TextureOf("Health"));
        // With no uses left a click heals nothing: 100 - 60 stays at 40, and the button keeps its
        // pressed texture.
        Do("send Player Damage 60", "click Health");
        Assert.Equal(40, PlayerHealth.health);
        Assert.Equal("ButtonClicked", TextureOf("Health"));
    }

    [Theory]
    [InlineData(1, 100)]
    [InlineData(2, 75)]
    [InlineData(3, 50)]
    [InlineData(4, 25)]
    public void MedicineRestoresHealthByLevelAndThePickupGoes(int level, float health)
    {
        // After 90 damage the player has 10. Walking onto the pickup at (-6, 1, 5) gives health
        // that falls by 25 per level, from 100 at level 1 to 25 at level 4, and removes the
        // pickup.
        PlayerPrefs.SetInt("PlayerLevel", level);
        Start("_Scene1");
        Do("send Player Damage 90", "move Player -6 1 5");
        Assert.Equal(health, PlayerHealth.health);
        Assert.Null(Go("Medicine"));
    }

    [Fact]
    public void EnemyBulletsHurtThePlayerAndTheBarShowsTheTens()
    {
        StartLevel();
        // Enemy fire hurts the player within five seconds of the fade clearing, and right after
        // the first hits the bar shows HealthBar9.
        Assert.True(WaitFor(() => PlayerHealth.health < 100, 5));
        Assert.True(Sounds("Player", "BulletShot"));
        Assert.True(Active("BloodSplash"));
        Assert.Equal("HealthBar9", TextureOf("HealthBar"));
        // Out of reach at z = -100, the player is no longer hit, so exactly health - 5 of damage
        // leaves 5, whose tens digit gives HealthBar0.
        Do("move Player 0 1 -100", "wait 1");
        Do("send Player Damage " + (PlayerHealth.health - 5));
        Assert.Equal("HealthBar0", TextureOf("HealthBar"));
        Assert.True(Sounds("Player", "BulletShot"));
        // Going from 5 to 4 plays PlayerDieSound, where the hit before played BulletShot.
        Do("send Player Damage 1");
        Assert.True(Sounds("Player", "PlayerDieSound"));
        // The last 4 points bring health to exactly 0, the bar stays at HealthBar0, and nothing
        // logs an exception.
        Do("send Player Damage 4");
        Assert.Equal(0, PlayerHealth.health);
        Assert.Equal("HealthBar0", TextureOf("HealthBar"));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void SoldiersFireAtThePlayerOnlyAfterTheFadeClears()
    {
        Start("_Scene1");
        // No soldier fires in the first 3 seconds; within 3 more seconds the first enemy bullet
        // appears.
        Wait(3);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Assert.True(WaitFor(() => Count("EnemyBullet(Clone)") > 0, 3));
        Assert.True(Active("MuzzleFlash"));
        Assert.True(WaitFor(() => Playing("Soldier1") == "Shot_Rifle", 3));
        Assert.True(Sounds("Soldier1", "FireSoud"));
        // A hit on the player is seen only through the log line Hitting Player.
        Assert.True(WaitFor(() => Logged("Hitting Player"), 3));
    }

    [Fact]
    public void AHideAndSeekSoldierHidesAndFiresInTurns()
    {
        StartLevel();
        var runner = Get<AnimationControllerScript>("Soldier2");
        // Soldier2 goes Hide, Firing, Hide, with its own limit of 10, 3 and 5 seconds for each
        // turn.
        Assert.True(WaitFor(() => runner.AnimCurrentStatus == "Hide", 10));
        Assert.True(WaitFor(() => runner.AnimCurrentStatus == "Firing", 3));
        Assert.True(WaitFor(() => runner.AnimCurrentStatus == "Hide", 5));
        // With no target left in range, the turns end.
        Do("move Player 0 1 -100", "move Friendly 0 1 -100", "wait 4.5");
        // WaitFor returning false means no further Hide came within the 5 seconds.
        Assert.False(WaitFor(() => runner.AnimCurrentStatus == "Hide", 5));
    }

    [Fact]
    public void SoldiersPatrolRunAndMoveToTheirSpawnPoints()
    {
        Start("_Scene1");
        // A tenth of a second in, Soldier1 walks toward negative x, and Soldier2 runs with its ray
        // script off.
        Wait(.1f);
        Assert.Equal("Walk", Playing("Soldier1"));
        Assert.True(Go("Soldier1").transform.position.x < 0);
        Assert.Equal("Run", Playing("Soldier2"));
        Assert.False(Get<RayCastScript>("Soldier2").enabled);
        // Soldier3's RayPoint child and its LookTowards start off and turn on once it reaches (-6,
        // 1, 22).
        Assert.False(Go("Soldier3").transform.FindChild("RayPoint").gameObject.activeSelf);
        Assert.False(Get<LookTowards>("Soldier3").enabled);
        // Soldier1 goes Idle at x close to -1.5, compared to one decimal place.
        Assert.True(WaitFor(() => Get<AnimationControllerScript>("Soldier1").AnimCurrentStatus == "Idle", 3));
        Assert.Equal(-1.5f, Go("Soldier1").transform.position.x, 1);
        Assert.True(WaitFor(() => Get<EnemyMovementWithWaveManager>("Soldier3").EnemyStatus, 3));
        Assert.Equal(new Vector3(-6, 1, 22), Go("Soldier3").transform.position);
        Assert.True(Go("Soldier3").transform.FindChild("RayPoint").gameObject.activeSelf);
        Assert.True(Get<LookTowards>("Soldier3").enabled);
        // Soldier2's ray script turns on when it arrives near (6, 1, 22). The range check after it
        // allows 0.71, just over √(0.5² + 0.5²) ≈ 0.707, the distance when x and z are both half a
        // unit off.
        Assert.True(WaitFor(() => Get<RayCastScript>("Soldier2").enabled, 5));
        // Arrival counts within half a unit past the target on x and z.
        Assert.InRange(Vector3.Distance(new Vector3(6, 1, 22), Go("Soldier2").transform.position), 0, .71f);
    }

    [Fact]
    public void ASoldierWithNoRayPointStillMovesToItsSpawnPoint()
    {
        Start("_Scene1");
        // Clearing RayPointRef shows that arrival does not depend on the RayPoint being there.
        Get<EnemyMovementWithWaveManager>("Soldier3").RayPointRef = null;
        Assert.True(WaitFor(() => Get<EnemyMovementWithWaveManager>("Soldier3").EnemyStatus, 3));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void TheHealthBarScriptMarksItsSoldierDeadAtZero()
    {
        Start("_Scene1");
        // Two hits of 50 are needed: the first leaves 50 and the soldier alive, the second reaches
        // 0 and sets IsEnemyDied.
        Do("send Soldier1 HealthDamage 50");
        Assert.Equal(50, Get<HealthBarScript>("Soldier1").EnemyHealth);
        Assert.False(Get<EnemyScript>("Soldier1").IsEnemyDied);
        Do("send Soldier1 HealthDamage 50");
        Assert.True(Get<EnemyScript>("Soldier1").IsEnemyDied);
    }

    [Fact]
    public void TheFriendlyFiresInBurstsIsHurtByEnemiesAndDies()
    {
        StartLevel();
        var friendly = Get<AnimationControllerFriendly>("Friendly");
        // The 50-second limit allows for the friendly's firing bursts before its first reload.
        Assert.True(WaitFor(() => friendly.AnimCurrentStatus == "Reloading", 50));
        Assert.True(Sounds("Friendly", "ReloadingSound"));
        // The reload sound plays once, not again each frame of the reload.
        Assert.True(WaitFor(() => !Sounds("Friendly", "ReloadingSound"), 1.1f));
        Assert.True(WaitFor(() => friendly.AnimCurrentStatus == "Firing", 3));
        Do("move Friendly 0 1 15");
        // At z = 15 enemy fire reaches the friendly, and one hit takes 100 to 95; sending the
        // remaining 95 kills it.
        Assert.True(WaitFor(() => Get<FriendlyScript>("Friendly").FriendlyHealth == 95, 5));
        Do("send Friendly HealthDamage 95", "wait 0.1");
        Assert.Equal("MR_Daying_on_belt", Playing("Friendly"));
        Assert.True(Sounds("Friendly", "FriendlyDiedSound"));
        // The friendly is removed within 2.6 seconds of dying.
        Wait(2.6f);
        Assert.Null(Go("Friendly"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFriendlyStopsFiringOnceItsEnemiesAreOutOfRange(bool hideNSeek)
    {
        StartLevel();
        // HideNSeek is set before the muzzle first shows, so both firing styles are checked from
        // the start.
        Get<RayCastScriptFriendly>("Friendly").HideNSeek = hideNSeek;
        var muzzle = Go("Friendly").transform.FindChild("MuzzleFlash").gameObject;
        Assert.True(WaitFor(() => muzzle.activeSelf, 5));
        // Moved 100 units back and given 4.5 seconds to settle, the friendly must then neither
        // flash its muzzle nor hide for 5 seconds.
        Do("move Friendly 0 1 -100", "wait 4.5");
        Assert.False(WaitFor(() => muzzle.activeSelf || Get<AnimationControllerFriendly>("Friendly").AnimCurrentStatus == "Hide", 5));
    }

    [Fact]
    public void PauseStopsTimeAndResumeAndMainMenuUndoIt()
    {
        StartLevel();
        Assert.True(WaitFor(() => Count("EnemyBullet(Clone)") > 0, 3));
        // The enemy bullets in flight are kept before pausing, because after Pause none is counted
        // any more.
        var hidden = Engine.Objects.Where(go => go.name == "EnemyBullet(Clone)").ToList();
        Do("click Pause");
        Assert.True(Logged("AdmobInterShow"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(PauseTextureontroller.Pause);
        Assert.False(Active("WaveManager"));
        Assert.False(Active("Controls"));
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Assert.Equal(new Vector3(0, 10, 0), Go("PauseCamera").transform.position);
        // With timeScale at 0, two seconds of waiting leave Time.time and the player's health
        // unchanged.
        float now = Time.time, health = PlayerHealth.health;
        Do("wait 2");
        Assert.Equal(now, Time.time);
        Assert.Equal(health, PlayerHealth.health);
        Do("click Resume");
        // bullet == null uses the engine's Object operator, so a bullet destroyed meanwhile counts
        // as null; the rest must be active again.
        Assert.All(hidden, bullet => Assert.True(bullet == null || bullet.activeSelf));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseMenu"));
        Assert.True(Active("Controls"));
        Assert.True(Active("WaveManager"));
        // Main Menu from the pause loads scene 0 within 0.6 seconds and stores 1 under
        // ControlFromGamePlay.
        Do("click Pause", "click MainMenu", "wait 0.6");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlFromGamePlay"));
    }

    [Fact]
    public void GameOverButtonsReplayGoToTheMenuAndQuit()
    {
        StartLevel();
        // Replay after dying brings back the player at 100 health within 1.1 seconds.
        Do("send Player Damage 100", "click Replay", "wait 1.1");
        Assert.Equal(100, PlayerHealth.health);
        Assert.True(Active("Player"));
        Assert.False(Active("GameOverMenu"));
        Do("send Player Damage 100", "click MainMenu", "wait 2.1");
        Assert.Equal(0, Application.loadedLevel);
        // The scene is loaded again, because Main Menu left it; dying once more gives the menu
        // whose Exit sets QuitRequested.
        Do("load _Scene1", "send Player Damage 100", "click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheWaveEndButtonLogsItsPresses()
    {
        Start("_Scene1");
        Do("click WaveEndButton");
        // One click logs both Clicked and Unlciked.
        Assert.True(Logged("Clicked"));
        Assert.True(Logged("Unlciked"));
    }

    [Fact]
    public void MissionAccomplishedRunsTheGameAtQuarterSpeed()
    {
        WinLevel();
        Wait(.1f);
        // After winning, the game runs at a quarter of normal speed, timeScale 0.25.
        Assert.Equal(.25f, Time.timeScale);
    }
}
