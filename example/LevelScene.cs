/*
 * Builds the _Scene1 level in dependency order. Projectile and explosion prefabs come first, then
 * the wave manager and cameras, the on-screen controls and the player with three weapons. The
 * pause and game-over menus follow, and last come the soldiers, barrel, friendly and medicine.
 * Objects that later steps need, such as waveManager, controls, crosshair and the HUD texts, stay
 * in locals and are passed along. Soldier and Friendly assemble each rifleman from the same parts,
 * and the WaveManagerByCalbetix fields are filled in last, once every wave, menu and text they
 * point to exists.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // _Scene1: two waves of soldiers ahead of the player (+z), a barrel, a friendly and a medicine pickup.
    static void Level()
    {
        var enemyBullet = EnemyBulletPrefab();
        var explosion = ExplosionPrefab("Explosion");
        var impacts = new List<GameObject>();
        // This makes three impact prefabs, one per tag, each with a one-second WaitForDestroy.
        // Bullet gets them in the order Enemy, Barrel, Untagged.
        foreach (var tag in new[] { "Enemy", "Barrel", "Untagged" })
        {
            var impact = Obj(tag);
            Add<WaitForDestroy>(impact, w => w.lifeTime = 1);
            impacts.Add(Engine.Prefab(impact));
        }
        var bullet = Obj("Bullet");
        Audio(bullet);
        Add<Bullet>(bullet, b => { b.Explosion = explosion; b.ExplosionSound = Clip("ExplosionSound"); b.impactObjects = impacts; });
        Engine.Prefab(bullet);
        var rocket = RocketPrefab(explosion);

        // The wave manager component is created early because buttons and soldiers take a
        // reference to it; its own fields are only set at the end of Level.
        var waveManagerObject = Obj("WaveManager", tag: "WaveManager");
        var waveManager = Add<WaveManagerByCalbetix>(waveManagerObject);
        var faderCamera = Obj("FaderCamera", tag: "CameraFader");
        Audio(faderCamera);
        Add<FaderCamera>(faderCamera, f =>
        {
            f.fadeTexture = Tex("fadeTexture"); f.TakeCover = Clip("TakeCover"); f.Engaging = Clip("Engaging"); f.GetCover = Clip("GetCover");
        });
        var transitionCamera = Obj("TransitionCamera");
        Add<Camera>(transitionCamera);
        Add<AdMobNorreRixController>(Obj("AdMobNorreRixController"));

        // The controls come before the player, so a button's press reaches the weapon in the same frame.
        var controls = Obj("Controls");
        var fire = Obj("Fire", controls);
        var change = Obj("Change", controls);
        foreach (var button in new[] { fire, change })
        {
            // Fire sits at (.9, .2) and Change above it at (.9, .45). btn_type takes the object's
            // name, so renaming either object changes its btn_type.
            var gui = Gui(button, .9f, button == fire ? .2f : .45f, "OnNorml");
            Add<TouchButtons>(button, t => { t.WaveManagerRef = waveManager; t.btn_type = button.name; t.OnNorml = (Texture2D)gui.texture; t.OnClick = Tex("OnClick"); });
        }
        var zoom = Obj("ZoomButton", controls);
        var zoomGui = Gui(zoom, .8f, .2f, "onNorml");
        var zoomController = Add<GamePlayZoomController>(zoom, z =>
        {
            z.btn_type = "Zoom"; z.BtnGuiTexture = zoomGui; z.onNorml = (Texture2D)zoomGui.texture; z.onClick = Tex("onClick");
            z.offNorml = Tex("offNorml"); z.offClick = Tex("offClick");
        });
        var crouch = Obj("Crouch", controls);
        var crouchGui = Gui(crouch, .8f, .45f, "onNorml");
        Add<CrouchScript>(crouch, c =>
        {
            c.BtnGuiTexture = crouchGui; c.onNorml = (Texture2D)crouchGui.texture; c.onClick = Tex("onClick"); c.offNorml = Tex("offNorml"); c.offClick = Tex("offClick");
        });
        // HealthText is built before Health so HealthScript can be given it; HealthCount starts at
        // 3.
        var healthText = Text(Obj("HealthText", controls), "");
        var health = Obj("Health", controls);
        var healthGui = Gui(health, .1f, .45f, "ButtonNormal");
        Add<HealthScript>(health, h =>
        {
            h.ButtonTextureRef = healthGui; h.ButtonName = "Health"; h.ButtonNormal = healthGui.texture; h.ButtonClicked = Tex("ButtonClicked");
            h.HealthCount = 3; h.HealthText = healthText;
        });
        var gunDisplay = Obj("GunDisplay", controls);
        Gui(gunDisplay, .5f, .9f, "Weapon0");
        Add<ShowSelectedGun>(gunDisplay, s => { s.GunDisplay = gunDisplay; s.Weapon0 = Tex("Weapon0"); s.Weapon1 = Tex("Weapon1"); s.Weapon2 = Tex("Weapon2"); });
        var healthBar = Obj("HealthBar", controls);
        Gui(healthBar, .2f, .9f, "HealthBar9");
        var pause = Obj("Pause", controls);
        var crosshair = Obj("Crosshair", controls);
        Gui(crosshair, .5f, .5f, "Crosshair");
        var radar = Obj("Radar", controls);
        var texts = new Dictionary<string, GUIText>();
        // Each HUD text is stored under its object name, and the wave manager fields are filled
        // from this dictionary by those same names at the end.
        foreach (var name in new[] { "TimeText", "TotalEnemiesText", "KilledEnemiesText", "TotalEnemiesTextObjective", "ObjectiveText" })
            texts[name] = Text(Obj(name, controls), "");

        // The blood overlays start inactive and sit outside Controls. Because they are passed to
        // Player non-null, its showBloodSplash and showBloodScreen flags are set.
        var bloodSplash = Obj("BloodSplash", active: false);
        Gui(bloodSplash, .5f, .5f, "BloodSplash");
        var bloodScreen = Obj("BloodScreen", active: false);
        Gui(bloodScreen, .5f, .5f, "BloodScreen");
        // Player builds the weapons in the order given, so the rifle, sniper and launcher become
        // entries 0, 1 and 2 of WeaponManager.weapons.
        var player = Player(healthBar, bloodSplash, bloodScreen,
            rifle => { Weapon(rifle, "Rifle", bullet, 5, 1, "Idle", "Reload", "Fire", "TakeIn", "TakeOut"); Add<WeaponAnimation>(rifle); },
            sniper =>
            {
                // The sniper holds two rounds per clip and reloads in two seconds, with its reload
                // split over three clips. Idle stays first so it is the default clip.
                Weapon(sniper, "Sniper", bullet, 2, 2, "Idle", "Reload_1_3", "Reload_2_3", "Reload_3_3", "Fire", "TakeIn", "TakeOut");
                Add<SniperAnimation>(sniper);
                Add<SniperScope>(sniper, s => { s.scopeTexture = Tex("scopeTexture"); s.objectsToDeactivate = new[] { crosshair }; });
            },
            Launcher(rocket));
        Add<Radar>(radar, r =>
        {
            // checkAIscript is false here, unlike on the spawner scene's radar.
            r.blip = Tex("blip"); r.blipChasing = Tex("blipChasing"); r.radarBG = Tex("radarBG"); r.centerObject = player.transform; r.checkAIscript = false;
        });

        var pauseMenu = Obj("PauseMenu", active: false);
        var gameOverMenu = Obj("GameOverMenu", active: false);
        // These buttons come after Player because FindWithTag looks up the object Player tagged
        // WeaponManager; built earlier, the lookup would find nothing. Pause sits at (.95, .6),
        // Resume at (.5, .6) and MainMenu at (.5, .4).
        foreach (var button in new[] { pause, Obj("Resume", pauseMenu), Obj("MainMenu", pauseMenu) })
        {
            var gui = Gui(button, button == pause ? .95f : .5f, button.name == "MainMenu" ? .4f : .6f, "ButtonNormal");
            Add<PauseTextureontroller>(button, p =>
            {
                p.ButtonTextureRef = gui; p.ButtonName = button.name; p.ButtonNormal = gui.texture; p.ButtonClicked = Tex("ButtonClicked");
                p.PauseMenu = pauseMenu; p.ControllsRef = controls; p.WeaponManager = GameObject.FindWithTag("WeaponManager"); p.WaveManagerObject = waveManagerObject;
            });
        }
        Add<Camera>(Obj("PauseCamera", pauseMenu));
        string[] gameOverButtons = { "Replay", "MainMenu", "Exit" };
        for (int i = 0; i < gameOverButtons.Length; i++)
        {
            string name = gameOverButtons[i];
            var button = Obj(name, gameOverMenu);
            // Replay, MainMenu and Exit sit at x .3, .5 and .7 along the middle row.
            var gui = Gui(button, .3f + .2f * i, .5f, "ButtonNormal");
            Add<TextureButtonController>(button, t =>
            {
                t.GameOverMenu = gameOverMenu; t.ButtonTextureRef = gui; t.ButtonName = name; t.ButtonNormal = gui.texture;
                t.ButtonClicked = Tex("ButtonClicked"); t.WaveManagerRef = waveManager;
            });
        }
        Add<Camera>(Obj("GameOverCamera", gameOverMenu));
        var missionAccomplished = Obj("MissionAccomplished", active: false);
        Gui(missionAccomplished, .5f, .5f, "MissionAccomplished");
        Add<TimeSlower>(missionAccomplished);
        var waveEnd = Obj("WaveEndButton");
        var waveEndGui = Gui(waveEnd, .5f, .1f, "WaveEnd");
        Add<WaveEndController>(waveEnd, w => w.BtnGuiTexture = waveEndGui);
        var headShoot = Obj("HeadShoot", active: false);
        Gui(headShoot, .5f, .7f, "HeadShoot");
        Audio(headShoot);
        Add<HeadShootScript>(headShoot, h => h.HeadShootSound = Clip("HeadShootSound"));

        // Soldier1 and Soldier4 both patrol between these two points, four units apart at z 20, at
        // speed 1.
        var left = Obj("PatrolLeft", null, -2, 1, 20);
        var right = Obj("PatrolRight", null, 2, 1, 20);
        var wave1 = Obj("Wave1", active: false);
        var wave2 = Obj("Wave2", active: false);
        Add<EnemyMovement>(Soldier("Soldier1", wave1, 0, 20, "Enemy", enemyBullet, headShoot, player, waveManager),
            m => { m.Speed = 1; m.Target1 = left; m.Target2 = right; });
        var runner = Soldier("Soldier2", wave1, 8, 30, "Enemy", enemyBullet, headShoot, player, waveManager);
        // Only the runner hides: its RayCastScript gets HideNSeek, and RuningScript is given that
        // same component.
        runner.GetComponent<RayCastScript>().HideNSeek = true;
        Add<RuningScript>(runner, r => { r.Speed = 2; r.Target = Obj("Soldier2Target", null, 6, 1, 22); r.RayCastScriptRefEnemy = runner.GetComponent<RayCastScript>(); });
        var spawned = Soldier("Soldier3", wave1, -8, 30, "Enemy", enemyBullet, headShoot, player, waveManager);
        Add<LookTowards>(spawned, l => { l.Target = player; l.RotationSpeed = 2; });
        // Soldier3 turns toward the player and moves at speed 5 to its spawn point at (-6, 1, 22).
        // Its RayPoint is .6 ahead of its centre.
        Add<EnemyMovementWithWaveManager>(spawned, m =>
        {
            m.TargetSpawnPoint = Obj("Soldier3Spawn", null, -6, 1, 22); m.Speed = 5; m.RayPointRef = Obj("RayPoint", spawned, 0, 0, .6f);
        });
        Add<EnemyMovement>(Soldier("Soldier4", wave2, 0, 20, "Enemy", enemyBullet, headShoot, player, waveManager),
            m => { m.Speed = 1; m.Target1 = left; m.Target2 = right; });
        // TargetEnemy belongs to no wave, so it is active from the start. With no player it gets
        // no RayCastScript.
        Soldier("TargetEnemy", null, 3, 18, "TargetEnemy", enemyBullet, headShoot, null, waveManager);
        // The barrel sits at the origin of BarrelGroup, which is tagged Destroy; the barrel itself
        // carries the Barrel tag.
        Box(Obj("Barrel", Obj("BarrelGroup", null, 3, 1, 15, "Destroy"), tag: "Barrel"), 1, 2, 1);
        Friendly(enemyBullet, waveManager);
        var medicine = Obj("Medicine", null, -6, 1, 5);
        Box(medicine, 1, 2, 1, true);
        Add<Medicine>(medicine);

        // The wave count, WavesArray and TotalTimeArray each describe the same two waves, with 30
        // seconds each.
        waveManager.NoOfArraysOfEnemies = 2;
        waveManager.TransitionCamera = transitionCamera;
        waveManager.WavesArray = new[] { wave1, wave2 };
        waveManager.GameOverMenu = gameOverMenu;
        waveManager.ControlsRef = controls;
        waveManager.GamePlayZoomControllerRef = zoomController;
        waveManager.TotalEnemiesText = texts["TotalEnemiesText"];
        waveManager.KilledEnemiesText = texts["KilledEnemiesText"];
        waveManager.TotalEnemiesTextObjective = texts["TotalEnemiesTextObjective"];
        waveManager.ObjectiveText = texts["ObjectiveText"];
        waveManager.TimeText = texts["TimeText"];
        waveManager.HeadShootObject = headShoot;
        waveManager.TotalTimeArray = new float[] { 30, 30 };
        waveManager.MissionAccomplished = missionAccomplished;
    }

    // A rifleman: a body box with a Head above it and a fire point outside it. One with no player
    // to fight is a target only.
    static GameObject Soldier(string name, GameObject wave, float x, float z, string tag, GameObject enemyBullet, GameObject headShoot,
        GameObject player, WaveManagerByCalbetix waveManager)
    {
        // The soldier is parented to its wave, so it is inactive in the hierarchy until the wave
        // object is activated.
        var go = Obj(name, wave, x, 1, z, tag);
        Box(go, 1, 2, 1);
        Audio(go);
        Anim(go, "Idle_Rifle", "Walk", "Death", "Shot_Rifle", "Down", "Run");
        // Local y 1.25 puts the half-unit head box from 1.0 to 1.5, resting on top of the body
        // box, which spans -1 to 1.
        Box(Obj("Head", go, 0, 1.25f, 0, "Head"), .5f, .5f, .5f);
        var animation = Add<AnimationControllerScript>(go);
        Add<HealthBarScript>(go);
        var enemy = Add<EnemyScript>(go, e =>
        {
            e.EnemyBullet = enemyBullet; e.AnimationController = animation; e.FireSoud = Clip("FireSoud"); e.HeadShoot = headShoot;
            // MuzzleFlash and FirePoint share (0, .3, 1). The body box reaches z .5, so both sit
            // half a unit in front of it.
            e.MuzzleFlash = Obj("MuzzleFlash", go, 0, .3f, 1, active: false); e.BulletFirePoint = Obj("FirePoint", go, 0, .3f, 1);
            e.BloodSplash = Obj("BloodSplash", go, active: false);
        });
        // RayCastScript searches for the Friendly tag within 40 units. Without a player,
        // RayCastEnemyScriptRef is left unset.
        if (player != null)
            enemy.RayCastEnemyScriptRef = Add<RayCastScript>(go, r =>
            {
                r.Range = 40; r.TagName = "Friendly"; r.Player = player; r.AnimController = animation; r.WaveManagerRef = waveManager;
            });
        return go;
    }

    static void Friendly(GameObject enemyBullet, WaveManagerByCalbetix waveManager)
    {
        // The friendly starts at (-3, 1, -3), behind and to the left of the player at the origin.
        var go = Obj("Friendly", null, -3, 1, -3, "Friendly");
        Box(go, 1, 2, 1);
        Audio(go);
        Anim(go, "MR_IDLE", "MR_Fire_standing", "Fire_squat", "MR_Daying_on_belt", "MR_Walking", "MR_Run", "Reload_standing", "MR_From_standing_to_squat");
        var animation = Add<AnimationControllerFriendly>(go);
        // The ray component is created before FriendlyScript so RayCastFriendlyScriptRef can be
        // given it; it searches for the Enemy tag.
        var ray = Add<RayCastScriptFriendly>(go, r => { r.Range = 40; r.TagName = "Enemy"; r.AnimController = animation; r.WaveManagerRef = waveManager; });
        Add<FriendlyScript>(go, f =>
        {
            f.MuzzleFlash = Obj("MuzzleFlash", go, 0, .3f, 1, active: false); f.BulletFirePoint = Obj("FirePoint", go, 0, .3f, 1);
            f.BloodSplash = Obj("BloodSplash", go, active: false); f.EnemyBullet = enemyBullet; f.RayCastFriendlyScriptRef = ray;
            f.AnimationController = animation; f.FireSoud = Clip("FireSoud"); f.HitSoud = Clip("HitSoud");
            f.ReloadingSound = Clip("ReloadingSound"); f.FriendlyDiedSound = Clip("FriendlyDiedSound");
        });
    }
}
