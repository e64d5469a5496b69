/*
 * Builds the D_Scene1-GamePlay scene. It holds a fire button, a player holding only the rocket
 * launcher, a spawner of soldier prefabs, and three inactive waves listed in WaveManager. A tank
 * turns its turret toward the player and is given waypoints toward it. Grunt makes each soldier,
 * and Arm gives each Enemy component, soldier or tank, its bullet, sounds, muzzle and health-bar
 * sprites.
 */
using UnityEngine;

public static partial class Scenes
{
    // D_Scene1-GamePlay: a spawner, three waves, a tank driving at the player and a rocket launcher.
    static void Spawner()
    {
        var enemyBullet = EnemyBulletPrefab();
        var rocket = RocketPrefab(ExplosionPrefab("Explosion"));
        var fireButton = Obj("FireButton");
        var fireGui = Gui(fireButton, .9f, .2f, "normalBtnImage");
        Add<Controller>(fireButton, c =>
        {
            c.btn_type = "Fire"; c.BtnGuiTexture = fireGui; c.normalBtnImage = (Texture2D)fireGui.texture; c.SelecterBtnImage = Tex("SelecterBtnImage");
        });
        var healthBar = Obj("HealthBar");
        Gui(healthBar, .2f, .9f, "HealthBar9");
        // No blood overlays are passed, so PlayerHealth's show flags stay false.
        var player = Player(healthBar, null, null, Launcher(rocket));
        var bloodSplash = Obj("BloodSplash", active: false);
        Gui(bloodSplash, .5f, .5f, "BloodSplash");

        // The spawned soldier template has no wave and no player, so it gets no RayPoint.
        var soldier = Engine.Prefab(Grunt("EnemySoldier", null, 0, 0, enemyBullet, null));
        var points = new Transform[4];
        // Even indices go left and odd indices go right, widening each time: x is -6, 8, -10 and
        // 12, all at z 20.
        for (int i = 0; i < points.Length; i++) points[i] = Obj("SpawnPoint" + (i + 1), null, i % 2 == 0 ? -6 - 2 * i : 6 + 2 * i, 1, 20).transform;
        var spawnText = Text(Obj("SpawnText"), "");
        Add<EnemySpawning>(Obj("EnemySpawning"), s => { s.EnemysToSpawn = new[] { soldier }; s.SpawnPoints = points; s.WaveCount = 2; s.Text = spawnText; });

        var waves = new[] { Obj("Wave1", active: false), Obj("Wave2", active: false), Obj("Wave3", active: false) };
        Add<WaveIntro>(waves[0]);
        Text(Obj("Intro", waves[0]), "Wave 1");
        // This soldier's initial position matches where Grunt placed it, (-3, 1, 12), and its
        // target is two units toward +x.
        var mover = Grunt("Wave1Soldier", waves[0], -3, 12, enemyBullet, player).GetComponent<EnemyAnimationController>();
        mover.isMoving = true;
        mover.intialPosition = new Vector3(-3, 1, 12);
        mover.targetPosition = new Vector3(-1, 1, 12);
        Grunt("Wave2Soldier1", waves[1], -8, 16, enemyBullet, null);
        Grunt("Wave2Soldier2", waves[1], 8, 16, enemyBullet, null);
        // Reinforcements start inactive under wave two and are handed to DoubleWave as its second
        // wave.
        var reinforcements = Obj("Reinforcements", waves[1], active: false);
        Grunt("ReinforcementSoldier", reinforcements, -8, 20, enemyBullet, null);
        Audio(waves[1]);
        var radio = Audio(Obj("Radio", waves[1]));
        Add<DoubleWave>(waves[1], d =>
        {
            d.IsDoubleWave = true; d.SecondWave = reinforcements; d.Siren = Clip("Siren"); d.WaveAudioSource = radio; d.Enforcements = Clip("Enforcements");
        });
        Grunt("Wave3Soldier", waves[2], 5, 12, enemyBullet, null);
        Add<WaveManager>(Obj("WaveManager"), w =>
        {
            // NumEenemyWave counts the grunts placed directly in each wave: 1, 2 and 1. The
            // soldier under Reinforcements is not in the second count. There is one end message
            // per wave.
            w.Waves = waves; w.NumEenemyWave = new[] { 1, 2, 1 }; w.WaveEndMessages = new[] { "Wave 1 cleared", "Wave 2 cleared", "All waves cleared" };
            w.player = player; w.controls = fireButton;
        });

        var tank = Obj("EnemyTank", null, 0, 1, 30, "Enemy");
        Box(tank, 2, 2, 3);
        Audio(tank);
        var turret = Obj("Turret", tank, 0, 1, 0);
        // LookTowards is on the turret, not on the tank object that TankMovementScript moves.
        Add<LookTowards>(turret, l => { l.Target = player; l.RotationSpeed = 2; });
        Add<EnemyShoot>(turret);
        Add<EnemyRaycaster>(Obj("RayPoint", tank, 0, 0, 1.2f), r => { r.target = player; r.Range = 40; r.layerMask = -1; });
        var bodies = new[] { Obj("Body1", tank), Obj("Body2", tank) };
        foreach (var body in bodies) Add<Renderer>(body, r => r.material = new Material { name = "TankPaint" });
        Add<TankDestroyed>(tank, t => { t.body_1 = bodies[0]; t.body_2 = bodies[1]; t.mat = new Material { name = "BurntTank" }; });
        // The tank dies in 2 seconds against a grunt's 1, and it has its own TankExplosion prefab.
        var tankEnemy = Add<Enemy>(tank, e => { e.dieInTime = 2; e.bloodSplash = bloodSplash; e.tankExplsoion = ExplosionPrefab("TankExplosion"); });
        Arm(tankEnemy, tank, enemyBullet);
        Add<EnemyAI>(tank);
        // Waypoints at z 28 and then 25 lie between the tank at z 30 and the player at z 0.
        Add<TankMovementScript>(tank, t => { t.MoveSpeed = 2; t.TargetArray = new[] { Obj("TankWaypoint1", null, 0, 1, 28), Obj("TankWaypoint2", null, 0, 1, 25) }; });

        Add<Radar>(Obj("Radar"), r =>
        {
            r.blip = Tex("blip"); r.blipChasing = Tex("blipChasing"); r.radarBG = Tex("radarBG"); r.centerObject = player.transform; r.checkAIscript = true;
        });
    }

    // A soldier of this level, driven by Enemy and EnemyAnimationController; with a player to aim at it gets a RayPoint that fires.
    static GameObject Grunt(string name, GameObject parent, float x, float z, GameObject enemyBullet, GameObject player)
    {
        var go = Obj(name, parent, x, 1, z, "Enemy");
        Box(go, 1, 2, 1);
        Audio(go);
        Anim(go, "Idle", "Fire", "Die", "MoveTo", "MoveBack");
        // The controller's names are the same five clip names given to Anim above; Idle, listed
        // first, is the default clip.
        Add<EnemyAnimationController>(go, a => { a.idle = "Idle"; a.firing = "Fire"; a.dying = "Die"; a.moveTo = "MoveTo"; a.moveBack = "MoveBack"; });
        Arm(Add<Enemy>(go, e => e.dieInTime = 1), go, enemyBullet);
        if (player != null)
            Add<EnemyRaycaster>(Obj("RayPoint", go), r => { r.target = player; r.Range = 40; r.layerMask = -1; });
        return go;
    }

    // What every Enemy needs: its bullet, sounds, a muzzle flash and a health-bar sprite.
    static void Arm(Enemy enemy, GameObject go, GameObject enemyBullet)
    {
        enemy.bullet = enemyBullet;
        enemy.DieSound = Clip("DieSound");
        enemy.fireSound = Clip("fireSound");
        enemy.BulletHitSound = Clip("BulletHitSound");
        enemy.Muzzle = Obj("Muzzle", go, 0, 0, 1, active: false);
        enemy.EnemyHealthBar = Obj("EnemyHealthBar", go, 0, 1.5f, 0);
        // The health bar sits 1.5 above the centre and starts on the FullHealth sprite;
        // SpriteImage holds one more sprite, HalfHealth.
        Add<SpriteRenderer>(enemy.EnemyHealthBar, s => s.sprite = Sprite("FullHealth"));
        enemy.SpriteImage = new[] { Sprite("HalfHealth") };
    }
}
