/*
 * Checks the game's scripts one behaviour at a time: each test builds a small world with inherited
 * helpers, drives input through Input.Hold, Input.SetAxis and Press, and moves time with Run or
 * single Engine.Step calls. It then asserts on health, ammo, positions, text, animator states and
 * scene loads. Objects made in a test get Awake and Start only on the next engine step, so a
 * single Step often comes first to start them before the inputs that matter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests : World
{
    [Fact]
    public void WalkStopAndJumpPad()
    {
        var player = Player();
        // One second of full forward input is expected to end the walk at z 10, on this trigger
        // pad.
        player.jumpPad = Make("JumpPad", z: 10f, radius: 0.5f, trigger: true).AddComponent<JumpPad>();
        Input.SetAxis("Vertical", 1f);
        Run(1f);
        Assert.Equal(10f, player.transform.position.z, 3);
        // With canMove off the walk stops, but the pad's push through rb.AddForce still lifts the
        // player, since Rigidbody.Simulate moves it by its velocity each step.
        player.canMove = false;
        Run(0.5f);
        Assert.Equal(10f, player.transform.position.z, 3);
        Assert.True(player.transform.position.y > 0f);
    }

    [Fact]
    public void HitscanFireAtTheFireRateUntilAmmoRunsOut()
    {
        var gun = Weapon(Holder(Player()), "Pistol");
        gun.firerate = 4f;
        gun.ammo = 3;
        var enemy = Foe(5f);
        Input.Hold("Fire1");
        // Expected: two shots in the first 0.3 s (health 5 → 3), a third by 0.6 s that empties the
        // 3 ammo and leaves 3 impacts, then nothing more in the last second.
        Run(0.3f);
        Assert.Equal(3f, enemy.health);
        Run(0.3f);
        Assert.Equal(2f, enemy.health);
        Assert.Equal(0, gun.ammo);
        Assert.Equal("0", gun.ammoGUI.text);
        Assert.Equal(3, Count("Impact"));
        Run(1f);
        Assert.Equal(2f, enemy.health);
    }

    [Fact]
    public void ProjectileFliesFromTheFirePointAndDamagesAnEnemyItPasses()
    {
        var gun = Weapon(Holder(Player()), "Staff");
        gun.projectile = true;
        gun._projectile = Prefab("Projectile");
        gun._projectile.AddComponent<Collider>().isTrigger = true;
        var melee = gun._projectile.AddComponent<MeleeProjectile>();
        melee.rb = gun._projectile.AddComponent<Rigidbody>();
        melee.ps = Prefab("Hit");
        var enemy = Foe(5f);
        Press("Fire1");
        // FindWithTag skips inactive objects, so only a spawned copy can match here, not the
        // prefab.
        var projectile = GameObject.FindWithTag("Projectile");
        Assert.Equal(gun.firePoint.position.z, projectile.transform.position.z);
        Run(1f);
        // After a second the projectile is past the enemy at z 5, which it hit once on the way:
        // health 5 → 4 and one Hit effect.
        Assert.True(projectile.transform.position.z > 5f);
        Assert.Equal(4f, enemy.health);
        Assert.Equal(1, Count("Hit"));
    }

    [Fact]
    public void ShotgunHitsWithSeveralPelletsForOneAmmo()
    {
        var holder = Holder(Player());
        var go = Make("Shotgun", parent: holder);
        var shotgun = go.AddComponent<Shotgun>();
        shotgun.firePoint = go.transform;
        shotgun.switcher = holder;
        shotgun.impact = Prefab("Impact");
        shotgun.muzzleFlash = go.AddComponent<ParticleSystem>();
        shotgun.animator = go.AddComponent<Animator>();
        shotgun.gunShot = go.AddComponent<AudioSource>();
        shotgun.ammoGUI = go.AddComponent<Text>();
        // A LayerMask left at 0 would fail Raycast's layer test for every collider, so no pellet
        // could hit.
        shotgun.mask = -1;
        var enemy = Foe(3f, 100f);
        Press("Fire1");
        // One press fires one volley: 6 pellets of damage 1 take health 100 to 94, ammo drops 20 →
        // 19 and each pellet leaves an impact.
        Assert.Equal(100f - shotgun.pellets, enemy.health);
        Assert.Equal(19, shotgun.ammo);
        Assert.Equal(shotgun.pellets, Count("Impact"));
    }

    [Fact]
    public void WeaponPickUpAndSwitching()
    {
        var holder = Holder(Player());
        var pistol = Weapon(holder, "Pistol", false);
        var rifle = Weapon(holder, "Rifle", false);
        foreach (var (gun, first) in new[] { (pistol, true), (rifle, false) })
        {
            // Each gun starts inactive and is handed to its own trigger pickup; after one step
            // both are expected under the holder, only the first one active.
            gun.gameObject.SetActive(false);
            var pickUp = Make("GunPickUp", radius: 0.5f, trigger: true).AddComponent<GunPickUp>();
            pickUp.gun = gun.gameObject;
            pickUp.WeaponHolder = holder;
            pickUp.firstWeapon = first;
            pickUp.pickUp = pickUp.gameObject.AddComponent<AudioSource>();
        }
        Engine.Step(0.02f);
        Assert.Equal(2, holder.transform.childCount);
        Assert.Same(pistol.transform, holder.transform.Find("Pistol"));
        Assert.True(pistol.gameObject.activeSelf);
        Assert.False(rifle.gameObject.activeSelf);
        Input.Hold("Fire1");
        // Pressing 2 is GetKeyDown("2") in WeaponSwitching, which activates child 1, the rifle,
        // and holds isSwitchingWeapons for switchTime 0.5 s; rifle ammo is expected unchanged at
        // 0.3 s and lower by 0.7 s.
        Press("2");
        Assert.True(rifle.gameObject.activeSelf);
        Assert.False(pistol.gameObject.activeSelf);
        Run(0.3f);
        Assert.Equal(50, rifle.ammo);
        Run(0.4f);
        Assert.True(rifle.ammo < 50);
    }

    [Fact]
    public void AimDownSightsZoomsAndHidesTheWeapon()
    {
        var ads = Make("Pistol").AddComponent<ADS>();
        ads.cam = ads.gameObject.AddComponent<Camera>();
        ads.graphics = Make("Graphics");
        ads.shootEffect = Make("ShootEffect");
        // While Fire2 is pressed the view zooms to 40 and graphics and shootEffect are hidden; the
        // next step without it restores 90 and shows both.
        Press("Fire2");
        Assert.Equal(40f, ads.cam.fieldOfView);
        Assert.False(ads.graphics.activeSelf);
        Assert.False(ads.shootEffect.activeSelf);
        Engine.Step(0.02f);
        Assert.Equal(90f, ads.cam.fieldOfView);
        Assert.True(ads.graphics.activeSelf);
        Assert.True(ads.shootEffect.activeSelf);
    }

    [Fact]
    public void AbilitiesGrenadeDamageBoostAndFreeze()
    {
        var player = Player();
        var pistol = Weapon(Holder(player), "Pistol");
        var am = Abilities(player);
        var frozen = Make("Enemy", "Enemy", 20f).AddComponent<EnemyAI>();
        var pickUp = Make("AbilityPickUp", z: 5f, radius: 0.5f, trigger: true).AddComponent<AbilityPickUp>();
        pickUp.am = am;
        pickUp.grenadeUI = Make("GrenadeUI");
        // Without the grenade ability, q throws nothing.
        Press("q");
        Assert.Equal(0, Count("Grenade"));
        // Putting the pickup on the player makes the two overlap on the next step, which grants
        // the grenade and shows its UI.
        pickUp.transform.position = player.transform.position;
        Engine.Step(0.02f);
        Assert.True(pickUp.grenadeUI.activeSelf);
        Press("q");
        // q now throws a grenade from the pistol's fire point; text1 then counts down, reading 4
        // after a second and - after about 5.1 s.
        Assert.Equal(pistol.firePoint.position.z, GameObject.FindWithTag("Grenade").transform.position.z);
        Run(1f);
        Assert.Equal("4", am.text1.text);
        Run(4.1f);
        Assert.Equal("-", am.text1.text);

        am.hasDamageBoost = true;
        // e gives the pistol damage 5 for 5 seconds, back to 1 after.
        Press("e");
        Assert.Equal(5f, pistol.damage);
        Run(5f);
        Assert.Equal(1f, pistol.damage);

        am.hasFreeze = true;
        // f points the enemy's playerTransform at its own transform for 5 seconds, then back at
        // the player.
        Press("f");
        Assert.Same(frozen.transform, frozen.playerTransform);
        Run(5f);
        Assert.Same(player.transform, frozen.playerTransform);
    }

    [Fact]
    public void AmmoAndHealthPickUps()
    {
        var player = Player();
        var holder = Holder(player);
        var pistol = Weapon(holder, "Pistol");
        var shotgun = Make("Shotgun", parent: holder).AddComponent<Shotgun>();
        shotgun.gameObject.SetActive(false);
        AmmoPickUp Ammo(string weapon, bool forShotgun, bool display)
        {
            var ammo = Make("AmmoPickUp", radius: 0.5f, trigger: true).AddComponent<AmmoPickUp>();
            ammo.weaponName = weapon;
            ammo.shotgun = forShotgun;
            ammo.display = display;
            return ammo;
        }
        Ammo("Pistol", false, false);
        Ammo("Shotgun", true, false);
        var copy = Ammo("Pistol", false, true);
        var unheld = Ammo("Rifle", false, false);
        // This Rifle pickup is moved to z 5 beside an enemy, and no rifle is held.
        unheld.transform.position = new Vector3(0f, 0f, 5f);
        Make("Enemy", "Enemy", 5f, 0.5f);
        var heal = Make("HealthPickUp", radius: 0.5f, trigger: true).AddComponent<HealthPickUp>();
        heal.player = player.GetComponent<PlayerTakeDamage>();
        // One step is expected to apply the other pickups: pistol to 52, the inactive shotgun 20 →
        // 22, health 10 → 12, with both pickup sounds playing, while the display pickup and the
        // Rifle one remain.
        Engine.Step(0.02f);
        Assert.Equal(52, pistol.ammo);
        Assert.Equal(22, shotgun.ammo);
        Assert.Equal(12f, heal.player.health);
        Assert.True(copy);
        Assert.True(unheld);
        var sounds = GameObject.FindWithTag("as").GetComponent<pickUp>();
        Assert.True(sounds.pickUpSound.isPlaying);
        Assert.True(sounds.healthSound.isPlaying);
    }

    [Fact]
    public void EnemySeesChasesAndShootsThePlayerUntilAWallBlocks()
    {
        var player = Player().GetComponent<PlayerTakeDamage>();
        var enemy = Foe(20f).gameObject;
        var ai = enemy.AddComponent<EnemyAI>();
        var animator = enemy.AddComponent<Animator>();
        // The sensor is a radius 12 trigger at the enemy, so the player's 0.5 collider must be
        // under 12.5 away to touch it.
        var sensor = Make("Sensor", "EnemyAttack", 20f, 12f, true, enemy);
        var shoot = sensor.AddComponent<EnemyShoot>();
        shoot.animator = animator;
        shoot.shootPoint = sensor.transform;
        shoot.projectile = Prefab("EnemyBullet");
        shoot.projectile.AddComponent<Collider>().isTrigger = true;
        var bullet = shoot.projectile.AddComponent<EnemyBullet>();
        bullet.rb = shoot.projectile.AddComponent<Rigidbody>();
        bullet.force = 2000f;
        var look = enemy.AddComponent<LookAt>();
        look.enemy = enemy;
        look.enemyAttack = sensor;
        look.es = shoot;
        look.eai = ai;
        look.walkAnimName = "walk";
        var anim = sensor.AddComponent<EnemyShootAnim>();
        anim.animator = animator;
        anim.la = look;
        anim.walkAnimName = "walk";
        var graphics = Make("Graphics", z: 20f, parent: enemy);
        graphics.AddComponent<Graphics>();
        // Raising the enemy after its children exist moves the sensor and graphics with it, since
        // the position setter shifts children by the same delta.
        enemy.transform.position = new Vector3(0f, 1f, 20f);

        Run(0.5f);
        // After 0.5 s the enemy has moved toward the player, faces -z and walks, while Graphics
        // stays level and faces +z.
        Assert.True(enemy.transform.position.z < 20f);
        Assert.True(enemy.transform.forward.z < 0f);
        Assert.True(animator.GetBool("walk"));
        Assert.Equal(0f, graphics.transform.forward.y, 3);
        Assert.True(graphics.transform.forward.z > 0f);
        Run(3.5f);
        // By 4 s it has stopped walking and its bullets have hurt the player.
        Assert.False(animator.GetBool("walk"));
        Assert.True(player.health < 10f);

        // A solid sphere at z 5 stands between them; after a second to settle, canShoot1 is
        // expected off and health unchanged for three more seconds.
        Make("Wall", z: 5f, radius: 1f);
        Run(1f);
        var health = player.health;
        Run(3f);
        Assert.False(shoot.canShoot1);
        Assert.Equal(health, player.health);
    }

    [Fact]
    public void EnemyDeathCountsAKillAndInInfiniteModeRewardsThePlayer()
    {
        var player = Player();
        var enemy = Foe(5f, 1f);
        enemy.infinite = true;
        enemy.scaleAmount = 2f;
        enemy.scoreAmount = 30f;
        enemy.animator = Make("ScoreUI").AddComponent<Animator>();
        var effect = enemy.ps.AddComponent<DestroySelf>();
        effect.destroyTimer = 1f;
        effect.destroyOnGround = false;
        enemy.ps.AddComponent<Collider>().isTrigger = true;
        Make("Ground", "Ground", 5f, 1f);
        // One step runs Start before the damage.
        Engine.Step(0.02f);
        enemy.TakeDamage(1f);
        // Health 1 ends on the first hit; the second hit lands on a destroyed enemy and must not
        // count again, so kills stays 1.
        enemy.TakeDamage(1f); // a second pellet in the same frame
        Assert.True(enemy == null);
        Assert.Equal(1f, end.kills);
        // The death effect is scaled by scaleAmount 2, the player gets xp 50 and score 30, and the
        // score animator plays scoreIncreaseAnim.
        Assert.Equal(2f, GameObject.FindWithTag("Effect").transform.localScale.x);
        Assert.Equal(50f, player.xp);
        Assert.Equal(30f, player.score);
        Assert.Equal("scoreIncreaseAnim", enemy.animator.state);
        Engine.Step(0.02f);
        // With destroyOnGround off, the effect survives touching Ground and goes only when its 1 s
        // timer ends.
        Assert.Equal(1, Count("Effect"));
        Run(1.1f);
        Assert.Equal(0, Count("Effect"));
    }

    [Fact]
    public void ExplosiveBarrelShotDownDamagesAllInItsRadius()
    {
        var player = Player();
        var gun = Weapon(Holder(player), "Pistol");
        gun.damage = 2f;
        var near = Foe(8f);
        var far = Foe(30f);
        // The barrel at z 5 is the closest collider on the pistol's +z ray, ahead of the enemy at
        // z 8.
        var barrel = Make("Barrel", z: 5f, radius: 0.5f).AddComponent<ExplosiveBarrel>();
        barrel.boom = barrel.gameObject.AddComponent<AudioSource>();
        barrel.explosionEffect = Prefab("Explosion");
        Press("Fire1");
        // A second hit in the same frame must not explode twice: one Explosion and one kill.
        barrel.BTakeDamage(gun.damage); // a second hit in the same frame
        Assert.True(barrel == null);
        Assert.Equal(1, Count("Explosion"));
        Assert.True(near == null);
        Assert.Equal(1f, end.kills);
        // Expected: the enemy 3 from the barrel dies, the one 25 away keeps health 5, and the
        // player drops to 2.
        Assert.Equal(5f, far.health);
        Assert.Equal(2f, player.GetComponent<PlayerTakeDamage>().health);
    }

    [Fact]
    public void DeathRestartsTheSceneAtTheLastCheckpoint()
    {
        // The build makes the player, a checkpoint at z 5 and a kill zone at z 8, and runs again
        // on each reload.
        Engine.AddScene("Level 1", () =>
        {
            var player = Player();
            Make("Checkpoint", z: 5f, radius: 0.5f, trigger: true).AddComponent<Checkpoint>();
            Make("KillZone", z: 8f, radius: 0.5f, trigger: true).AddComponent<KillZone>().player = player.gameObject;
        });
        SceneManager.LoadScene("Level 1");
        Input.SetAxis("Vertical", 1f);
        // A second forward passes both, so the kill zone ends this life and a reload follows.
        Run(1f);
        Input.SetAxis("Vertical", 0f);
        var first = GameObject.FindWithTag("Player");
        Run(1f);
        var second = GameObject.FindWithTag("Player");
        Assert.NotSame(first, second);
        // The new player spawns at the checkpoint, z 5, and only one gm object exists after the
        // reload.
        Assert.Equal(5f, second.transform.position.z);
        Assert.Single(GameObject.FindGameObjectsWithTag("gm"));
        Input.SetAxis("Vertical", 1f);
        // Walking 0.5 s from z 5 crosses the kill zone again, so 1.2 s later another player has
        // replaced this one.
        Run(0.5f);
        Input.SetAxis("Vertical", 0f);
        Run(1.2f);
        Assert.NotSame(second, GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void RoomDoorClosesAndWakesItsEnemiesAndOneDoorOpensWhenCleared()
    {
        Player();
        var room = Make("RoomEnemies");
        Make("RoomEnemy", parent: room);
        var door = Make("Door", z: 5f, radius: 0.5f, trigger: true).AddComponent<DoorTrigger>();
        door.animator = door.gameObject.AddComponent<Animator>();
        door.roomEnemies = room;
        var exit = Make("ExitDoor", z: 50f).AddComponent<DoorTrigger>();
        exit.one = true;
        exit.roomEnemies = Make("Group");
        exit.animator = exit.gameObject.AddComponent<Animator>();
        exit.animName = "DoorOpen";
        var last = Make("GroupEnemy", parent: exit.roomEnemies);
        // One step lets the door trigger hide its room's enemies.
        Engine.Step(0.02f);
        Assert.False(room.activeSelf);
        Input.SetAxis("Vertical", 1f);
        // Half a second forward reaches the door at z 5, which plays DoorClose and wakes the room;
        // the exit door, with one set, plays nothing while its group still has an enemy.
        Run(0.5f);
        Assert.Equal("DoorClose", door.animator.state);
        Assert.True(room.activeSelf);
        Assert.Null(exit.animator.state);
        // Destroy detaches the enemy from its group at once, so the exit door finds the group
        // empty on the next step and plays DoorOpen.
        Object.Destroy(last);
        Engine.Step(0.02f);
        Assert.Equal("DoorOpen", exit.animator.state);
    }

    [Fact]
    public void KeycardDoorNeedsTheKeycard()
    {
        var player = Player();
        player.e.SetActive(false);
        var door = Make("KeycardDoor", "KeycardDoor", 0f, 2f, true).AddComponent<KeycardDoor>();
        door.door = door.gameObject.AddComponent<Animator>();
        door.player = player;
        door.text = door.gameObject.AddComponent<Text>();
        var card = Make("Keycard", z: 10f, radius: 0.5f, trigger: true);
        card.AddComponent<Keycard>().card = card;
        // The player starts inside the door's radius 2 trigger, so one step shows the E prompt.
        Engine.Step(0.02f);
        Assert.True(player.e.activeSelf);
        Press("e");
        Assert.Equal("Requires Keycard", door.text.text);
        // The message is expected to clear between 1.9 and 2.1 s after the press.
        Run(1.9f);
        Assert.Equal("Requires Keycard", door.text.text);
        Run(0.2f);
        Assert.Equal("", door.text.text);
        player.transform.position = new Vector3(0f, 0f, 10f);
        // Moving onto the card picks it up, and leaving the door trigger hides the prompt.
        Engine.Step(0.02f);
        Assert.False(player.e.activeSelf);
        Assert.True(card == null);
        player.transform.position = new Vector3(0f, 0f, 0f);
        Engine.Step(0.02f);
        // Back at the door with the card, e opens it.
        Press("e");
        Assert.Equal("keycardDoorOpen", door.door.state);
    }

    [Fact]
    public void ShopSellsItemsAndKillRewardUpgrades()
    {
        var player = Player();
        var reward = Prefab("EnemyPrefab").AddComponent<Enemy>();
        reward.scoreAmount = 40f;
        buy Station(float z, bool item)
        {
            var station = Make("Shop", z: z, radius: 1f, trigger: true).AddComponent<buy>();
            station.enemy = reward.gameObject;
            station.obj = Prefab("Item");
            station.spawnPoint = station.transform;
            station.sound = station.gameObject.AddComponent<AudioSource>();
            station.costText = station.gameObject.AddComponent<TextMesh>();
            station.ammo_health = item;
            station.moneyIncrease = !item;
            return station;
        }
        // The item station sits on the player; the upgrade station at z 10 is out of reach until
        // the player is moved there.
        Station(0f, true);
        var upgrade = Station(10f, false);
        player.score = 350f;
        Engine.Step(0.02f);
        Press("e");
        Assert.Equal(1, Count("Item"));
        // Buying the item spawns one Item and costs 150: score 350 → 200.
        Assert.Equal(200f, player.score);
        player.transform.position = new Vector3(0f, 0f, 10f);
        Engine.Step(0.02f);
        Press("e");
        // The upgrade costs 150 (score 200 → 50), sets the Enemy prefab's scoreAmount to 20 and
        // raises its cost to 200.
        Assert.Equal(20f, reward.scoreAmount);
        Assert.Equal(200f, upgrade.cost);
        Assert.Equal(50f, player.score);
        // With score 50 below the cost of 200, only the cost text changes.
        Press("e");
        Assert.Equal("-200-", upgrade.costText.text);
        Assert.Equal(20f, reward.scoreAmount);
        Assert.Equal(50f, player.score);
    }

    [Fact]
    public void LevelEndShowsTheWinScreenAndLoadsTheNextLevel()
    {
        PlayerMovement player = null;
        // Level 1 gets build index 0 and Level 2 index 1, by registration order.
        Engine.AddScene("Level 1", () => player = Player(15f));
        Engine.AddScene("Level 2", () => { });
        SceneManager.LoadScene("Level 1");
        Input.SetAxis("Vertical", 1f);
        Run(2f);
        Assert.False(player.canMove);
        Assert.Equal(0f, player.speed);
        // After 2 s the end trigger has stopped the player near z 14 and shown the win screen, a
        // time of 1 second and 0 of 7 secrets.
        Assert.InRange(player.transform.position.z, 14f, 14.3f);
        Assert.True(end.winScreen.activeSelf);
        Assert.Equal("TIME: 1 SECONDS", end.timeUI.text);
        Assert.Equal("SECRETS: 0/7", end.secretsUI.text);
        Run(2f);
        // The next level is expected to load between 4 and 4.5 s.
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Run(0.5f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuButtons()
    {
        Engine.AddScene("Menu", () => { });
        Engine.AddScene("Level 1", () => { });
        var gm = Make("GameManager", "gm").AddComponent<GameManager>();
        gm.click = gm.gameObject.AddComponent<AudioSource>();
        gm.floorAnim = gm.gameObject.AddComponent<Animator>();
        var start = Make("Menu").AddComponent<menuStart>();
        start.panel = Make("Panel");
        start.panel.SetActive(false);
        // One step starts the menu and the game manager before their buttons are called.
        Engine.Step(0.02f);
        start._menuStart();
        Assert.True(start.panel.activeSelf);
        gm._click();
        Assert.True(gm.click.isPlaying);
        gm.nextFloor();
        Assert.Equal("nextFloor", gm.floorAnim.state);
        gm.level1();
        // LoadScene builds at once, so the active scene's name changes before any further step.
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        gm.menu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        gm.quit();
        Assert.True(Application.hasQuit);
    }
}
