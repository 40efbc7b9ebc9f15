/*
 * Gives each test a fresh world and helpers that build players, weapons, abilities and enemies
 * with the components, tags and references their scripts read. The constructor resets the engine
 * before any test code builds objects. Player stores the game manager and exit in the shared gm
 * and end fields, Holder hangs a weapon holder on that player, and Weapon and Abilities fill it
 * in. Time only moves in fixed 0.02 s steps, through Run, Press or direct Engine.Step calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Clears the engine stand-in's world before each test and builds the objects that a job needs,
/// wired and tagged as a scene wires them.
/// </summary>
public abstract class World
{
    protected GameManager gm;
    protected EndTrigger end;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a reset engine, and test
    /// parallelization is off because that engine state is static.
    /// </summary>
    protected World() => Engine.Reset();

    protected static GameObject Make(string name, string tag = "Untagged", float z = 0f, float radius = 0f, bool trigger = false, GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(0f, 0f, z);
        go.transform.SetParent(parent?.transform);
        // Only a positive radius adds a collider, and the trigger flag is used only in that case.
        if (radius > 0f)
        {
            var collider = go.AddComponent<Collider>();
            collider.radius = radius;
            collider.isTrigger = trigger;
        }
        return go;
    }

    // Kept inactive; its copies carry the tag, so that they can be counted.
    protected static GameObject Prefab(string tag)
    {
        var go = Make(tag, tag);
        go.SetActive(false);
        return go;
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static void Run(float seconds)
    {
        // The seconds are rounded to whole 0.02 s steps, so 1 s gives 50 steps and 4.5 s gives
        // 225.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Step(0.02f);
    }

    protected static void Press(string key)
    {
        // The key is held for exactly one step and then released, so each call counts as one
        // press.
        Input.Hold(key);
        Engine.Step(0.02f);
        Input.Release(key);
    }

    // The level's game manager, "as" sounds and exit, and the player at the origin facing +z.
    protected PlayerMovement Player(float exitZ = 1000f)
    {
        // Each call replaces gm, so a test's scene builder that calls Player also sets the manager
        // the test then uses.
        gm = Make("GameManager", "gm").AddComponent<GameManager>();
        var sounds = Make("Sounds", "as").AddComponent<pickUp>();
        sounds.pickUpSound = sounds.gameObject.AddComponent<AudioSource>();
        sounds.healthSound = Make("HealthSound", parent: sounds.gameObject).AddComponent<AudioSource>();
        var body = Make("Player", "Player", radius: 0.5f);
        var player = body.AddComponent<PlayerMovement>();
        player.rb = body.AddComponent<Rigidbody>();
        player.e = Make("E");
        body.AddComponent<PlayerTakeDamage>();
        // By default the exit trigger sits 1000 units ahead along z, far from the player at the
        // origin.
        var exit = Make("Exit", "EndTrigger", exitZ, 0.5f, true);
        end = exit.AddComponent<EndTrigger>();
        end.player = player;
        end.winScreen = Make("WinScreen", parent: exit);
        end.timeUI = exit.AddComponent<Text>();
        end.secretsUI = end.winScreen.AddComponent<Text>();
        return player;
    }

    protected static GameObject Holder(PlayerMovement player)
    {
        var holder = Make("WeaponHolder", "Parent", parent: player.gameObject);
        holder.AddComponent<WeaponSwitching>();
        return holder;
    }

    protected static Gun Weapon(GameObject holder, string name, bool equipped = true)
    {
        // An unequipped gun has no parent, yet its switcher still points at the holder.
        var go = Make(name, parent: equipped ? holder : null);
        var gun = go.AddComponent<Gun>();
        gun.firePoint = Make("FirePoint", "firePoint", parent: go).transform;
        gun.muzzleFlash = go.AddComponent<ParticleSystem>();
        gun.impact = Prefab("Impact");
        gun.switcher = holder;
        gun.animator = go.AddComponent<Animator>();
        gun.gunShot = go.AddComponent<AudioSource>();
        gun.ammoGUI = go.AddComponent<Text>();
        // A mask of -1 sets every bit, so no layer is filtered out.
        gun.mask = -1;
        gun.spread = 0f;
        return gun;
    }

    protected static AbilityManager Abilities(PlayerMovement player)
    {
        // The manager sits on the player object, and its grenade is an inactive prefab whose
        // copies can be counted by tag.
        var am = player.gameObject.AddComponent<AbilityManager>();
        am.grenade = Prefab("Grenade");
        am.text = Make("DamageBoostText").AddComponent<Text>();
        am.text1 = Make("GrenadeText").AddComponent<Text>();
        am.text2 = Make("FreezeText").AddComponent<Text>();
        return am;
    }

    protected static Enemy Foe(float z, float health = 5f)
    {
        var go = Make("Enemy", "Enemy", z, 0.5f);
        var enemy = go.AddComponent<Enemy>();
        enemy.health = health;
        // The enemy's own object serves as its death point, and both effects are inactive tagged
        // prefabs, so Count can find their spawned copies.
        enemy.deathPoint = go;
        enemy.ps = Prefab("Effect");
        enemy.SpawnEffect = Prefab("SpawnEffect");
        return enemy;
    }
}
