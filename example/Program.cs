// The start: does the host's part, as a scene would. It registers a small "Level 1" built from the
// game's own scripts, loads it, walks the player in, fires at the enemy and prints what happened.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Set inside the Level 1 build lambda, which runs only when LoadScene is called below, so the
// prints read the parts that build made.
PlayerTakeDamage player = null;
Gun pistol = null;
Enemy enemy = null;
EndTrigger end = null;

// Registration order gives Level 1 build index 0 and Level 2 index 1.
Engine.AddScene("Level 1", () =>
{
    // PlayerMovement.Start reads the spawn point from the object tagged gm, so it must exist by
    // the first engine step.
    var gm = Make("GameManager", "gm", null, 0f).AddComponent<GameManager>();
    gm.click = gm.gameObject.AddComponent<AudioSource>();
    var sounds = Make("Sounds", "as", null, 0f).AddComponent<pickUp>();
    sounds.pickUpSound = sounds.gameObject.AddComponent<AudioSource>();
    sounds.healthSound = Make("HealthSound", "Untagged", sounds.gameObject, 0f).AddComponent<AudioSource>();

    var body = Make("Player", "Player", null, 0f, 0.5f);
    var movement = body.AddComponent<PlayerMovement>();
    movement.speed = 5f;
    movement.rb = body.AddComponent<Rigidbody>();
    movement.e = Make("E", "Untagged", null, 0f);
    player = body.AddComponent<PlayerTakeDamage>();
    // Shotgun reads isSwitchingWeapons from the switcher's WeaponSwitching, which toggles the
    // holder's children, here the pistol.
    var holder = Make("WeaponHolder", "Parent", body, 0f);
    holder.AddComponent<WeaponSwitching>();
    var gun = Make("Pistol", "Untagged", holder, 0f);
    pistol = gun.AddComponent<Gun>();
    // At z 0.6 the fire point sits just past the player's 0.5 radius collider.
    pistol.firePoint = Make("FirePoint", "firePoint", gun, 0.6f).transform;
    pistol.muzzleFlash = gun.AddComponent<ParticleSystem>();
    // Prefabs are inactive, so they get no messages and tag searches skip them; Instantiate makes
    // active copies.
    pistol.impact = Prefab("Impact");
    pistol.switcher = holder;
    pistol.animator = gun.AddComponent<Animator>();
    pistol.gunShot = gun.AddComponent<AudioSource>();
    pistol.ammoGUI = gun.AddComponent<Text>();
    // -1 sets every layer bit; a LayerMask left at 0 fails Raycast's layer test for all colliders.
    pistol.mask = -1;
    pistol.spread = 0f;
    pistol.firerate = 4f;
    pistol.ammo = 10;

    var bullet = Prefab("EnemyBullet");
    bullet.AddComponent<Collider>().isTrigger = true;
    var enemyBullet = bullet.AddComponent<EnemyBullet>();
    enemyBullet.rb = bullet.AddComponent<Rigidbody>();
    enemyBullet.force = 2000f;
    var foe = Make("Enemy", "Enemy", null, 20f, 0.5f);
    enemy = foe.AddComponent<Enemy>();
    enemy.ps = Prefab("DeathEffect");
    enemy.SpawnEffect = Prefab("SpawnEffect");
    enemy.deathPoint = foe;
    var ai = foe.AddComponent<EnemyAI>();
    // This radius 12 trigger touches the player's 0.5 collider once they are under 12.5 apart.
    var sensor = Make("Sensor", "EnemyAttack", foe, 20f, 12f, true);
    var shoot = sensor.AddComponent<EnemyShoot>();
    shoot.projectile = bullet;
    shoot.shootPoint = sensor.transform;
    shoot.animator = foe.AddComponent<Animator>();
    var look = foe.AddComponent<LookAt>();
    look.enemy = foe;
    look.enemyAttack = sensor;
    look.es = shoot;
    look.eai = ai;
    look.walkAnimName = "walk";

    // One second at speed 5 takes the player from z 0 to about z 5, over these triggers at z 2 and
    // z 3.
    Make("AmmoPickUp", "Untagged", null, 3f, 0.5f, true).AddComponent<AmmoPickUp>().weaponName = "Pistol";
    Make("Checkpoint", "Untagged", null, 2f, 0.5f, true).AddComponent<Checkpoint>();
    var exit = Make("Exit", "EndTrigger", null, 25f, 0.5f, true);
    end = exit.AddComponent<EndTrigger>();
    end.winScreen = Make("WinScreen", "Untagged", exit, 25f);
    end.player = movement;
    end.timeUI = exit.AddComponent<Text>();
    end.secretsUI = end.winScreen.AddComponent<Text>();
});
Engine.AddScene("Level 2", () => { });

SceneManager.LoadScene("Level 1");
Input.SetAxis("Vertical", 1f);
Run(1f);
Input.SetAxis("Vertical", 0f);
Console.WriteLine($"Walked to z={player.transform.position.z:0.0} over the ammo pickup and the checkpoint: pistol ammo {pistol.ammo}");
Run(2f);
Console.WriteLine($"The enemy saw the player and walked up shooting: player health {player.health}");
Input.Hold("Fire1");
Run(2f);
Input.Release("Fire1");
// enemy == null uses Object's equality, which treats a destroyed object as null.
Console.WriteLine($"Fired: ammo text {pistol.ammoGUI.text}, enemy health {enemy.health}, kills {end.kills}, enemy removed: {enemy == null}");
Input.SetAxis("Vertical", 1f);
// About 22.5 more units, enough to reach the exit trigger at z 25.
Run(4.5f);
Console.WriteLine($"Reached the exit: {end.timeUI.text}, {end.secretsUI.text}, win screen shown: {end.winScreen.activeSelf}");
Run(3.5f);
Console.WriteLine($"Scene: {SceneManager.GetActiveScene().name}");

static void Run(float seconds)
{
    // Fixed 0.02 s steps; because t sums floats, the count may be one more than seconds / 0.02.
    for (float t = 0f; t < seconds; t += 0.02f) Engine.Step(0.02f);
}

static GameObject Make(string name, string tag, GameObject parent, float z, float radius = 0f, bool trigger = false)
{
    var go = new GameObject(name) { tag = tag };
    go.transform.position = new Vector3(0f, 0f, z);
    go.transform.SetParent(parent?.transform);
    // A collider is added only for a positive radius, so radius 0 gives an object that triggers
    // and raycasts ignore.
    if (radius > 0f)
    {
        var collider = go.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }
    return go;
}

static GameObject Prefab(string name)
{
    var go = new GameObject(name);
    go.SetActive(false);
    return go;
}
