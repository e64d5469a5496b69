/*
 * Registers three scene names with their builder methods and supplies the helpers every builder
 * uses. Obj creates a GameObject with a tag, parent, local position and active state. Add attaches
 * a component and runs its setup callback at once. Gui, Text, Box, Anim and the asset helpers
 * layer common components on top. The prefab builders and Player return objects that the scene
 * builders wire into further components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The game's scenes, built in code as the scene files would hold them: objects, tags, hierarchy and
// Inspector values. Art and sound are blank placeholders named after the fields that hold them.
public static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene("_LiveSceneTSS", Menu);
        Engine.AddScene("_Scene1", Level);
        Engine.AddScene("D_Scene1-GamePlay", Spawner);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        // The position is set after parenting, so x, y and z are relative to the parent;
        // activation comes last, after placement.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        // The callback runs before Add returns. Callers may therefore read loop variables inside
        // it and use the component's fields right after the call.
        if (set != null) set(c);
        return c;
    }

    static Texture2D Tex(string name) { return new Texture2D { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    static Sprite Sprite(string name) { return new Sprite { name = name }; }
    static AudioSource Audio(GameObject go) { return go.AddComponent<AudioSource>(); }

    // An on-screen element at (x, y) in screen fractions, 80 pixels square.
    static GUITexture Gui(GameObject go, float x, float y, string texture)
    {
        // Gui sets the world position, not the local one, so an element keeps its screen spot
        // whatever its parent. The inset centres the square, spanning (-40, -40) to (40, 40)
        // pixels around the point.
        go.transform.position = new Vector3(x, y, 0);
        return Add<GUITexture>(go, g => { g.texture = Tex(texture); g.pixelInset = new Rect(-40, -40, 80, 80); });
    }

    static GUIText Text(GameObject go, string text) { return Add<GUIText>(go, t => t.text = text); }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        return Add<BoxCollider>(go, b => { b.size = new Vector3(x, y, z); b.isTrigger = trigger; });
    }

    // Clips of one second; the first is the default clip.
    static Animation Anim(GameObject go, params string[] clips)
    {
        var a = go.AddComponent<Animation>();
        foreach (var name in clips) a.AddClip(new AnimationClip(), name);
        // Every caller passes at least one clip name, which this line depends on.
        a.clip = a.clips[0];
        return a;
    }

    static GameObject EnemyBulletPrefab()
    {
        var go = Obj("EnemyBullet", tag: "Enemybullet");
        Box(go, .2f, .2f, .2f);
        Add<Rigidbody>(go);
        Add<EnemyBullet>(go, b => { b.step = 20; b.Damage = 1; });
        return Engine.Prefab(go);
    }

    static GameObject ExplosionPrefab(string name)
    {
        var go = Obj(name);
        Audio(go);
        Add<SM_destroyThisTimed>(go, s => s.destroyTime = 2);
        // The explosion's handler points back at its own object.
        Add<ExplosionHandler>(go, e => e.Explosion = go);
        return Engine.Prefab(go);
    }

    static GameObject RocketPrefab(GameObject explosion)
    {
        var go = Obj("Rocket");
        Box(go, .3f, .3f, .3f);
        Add<Rigidbody>(go);
        Add<Projectile>(go, p => { p.explosion = explosion; p.objectsToDestroy = new GameObject[0]; });
        // The trail sits .3 behind the rocket's centre, which is .15 past the back of its .3 box.
        Add<ParticleEmitter>(Obj("Trail", go, 0, 0, -.3f));
        return Engine.Prefab(go);
    }

    // The player at (0, 1, 0), facing +z, with its weapons one unit ahead at eye height.
    static GameObject Player(GameObject healthBar, GameObject bloodSplash, GameObject bloodScreen, params Action<GameObject>[] weapons)
    {
        var player = Obj("Player", null, 0, 1, 0, "Player");
        Box(player, 1, 2, 1);
        Add<Rigidbody>(player);
        Audio(player);
        Add<FPScontroller>(player);
        Add<FPSinput>(player);
        // There are eleven health-bar textures, HealthBar0 to HealthBar10.
        var list = new Texture[11];
        for (int i = 0; i < list.Length; i++) list[i] = Tex("HealthBar" + i);
        Add<PlayerHealth>(player, h =>
        {
            h.healthBar = healthBar; h.healthBarList = list; h.BulletShot = Clip("BulletShot"); h.PlayerDieSound = Clip("PlayerDieSound");
            // The show flags follow whether an overlay was given, so the spawner scene's null
            // overlays turn both off.
            h.bloodSplash = bloodSplash; h.showBloodSplash = bloodSplash != null; h.bloodScreen = bloodScreen; h.showBloodScreen = bloodScreen != null;
        });
        // The camera at local y .6 puts eye height at 1.6. With no rotation set, weapons at local
        // z 1 under WeaponManager end up at (0, 1.6, 1).
        var camera = Obj("PlayerCamera", player, 0, .6f, 0);
        Add<Camera>(camera);
        Add<MouseLooking>(camera);
        var manager = Obj("WeaponManager", camera, tag: "WeaponManager");
        var held = new List<GameObject>();
        foreach (var build in weapons)
        {
            var weapon = Obj("Weapon", manager, 0, 0, 1);
            build(weapon);
            held.Add(weapon);
        }
        // WeaponManager is added only after all weapons exist, so its array is complete when set;
        // index order follows the weapons arguments.
        Add<WeaponManager>(manager, m => m.weapons = held.ToArray());
        return player;
    }

    static void Weapon(GameObject go, string name, GameObject bullet, int bulletsPerClip, float reloadTime, params string[] clips)
    {
        go.name = name;
        Anim(go, clips);
        Add<WeaponScript>(go, w => { w.bullet = bullet; w.bulletsPerClip = bulletsPerClip; w.reloadTime = reloadTime; });
    }

    static Action<GameObject> Launcher(GameObject rocket)
    {
        // Launcher returns a builder rather than an object, so it can sit among the lambdas passed
        // to Player. The launcher carries one rocket per clip.
        return go =>
        {
            Weapon(go, "Launcher", rocket, 1, 1, "Idle", "Reload", "Fire", "TakeIn", "TakeOut");
            Add<WeaponAnimation>(go);
        };
    }
}
