/*
 * Checks three game rules by stepping the game in 0.02 s frames: an infinite-ammo gun still fires
 * with zero ammo and has its ammo capped, an ability ignores a repeat press during its cooldown,
 * and repeated game overs within the restart delay restart the level only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : World
{
    [Fact]
    public void GunWithInfiniteAmmoFiresAtZeroAndAmmoIsCappedAt999()
    {
        var gun = Weapon(Holder(Player()), "Pistol");
        gun.infiniteAmmo = true;
        gun.ammo = 0;
        var enemy = Foe(5f);
        Press("Fire1");
        // The foe starts at 5 health, and the single press takes it to 4 while ammo stays at 0.
        Assert.Equal(4f, enemy.health);
        Assert.Equal(0, gun.ammo);
        gun.ammo = 1500;
        Engine.Step(0.02f);
        Assert.Equal(999, gun.ammo);
    }

    [Fact]
    public void AbilityPressedAgainInsideItsCooldownDoesNothing()
    {
        var player = Player();
        var pistol = Weapon(Holder(player), "Pistol");
        Abilities(player).hasDamageBoost = true;
        Press("e");
        Run(1f);
        Press("e");
        // The base damage is 1, as the last assert shows, so 5 means the first press boosted it
        // and the second press did not change it.
        Assert.Equal(5f, pistol.damage);
        Run(4.5f);
        Assert.Equal(1f, pistol.damage);
    }

    [Fact]
    public void GameOverRepeatedDuringTheRestartDelayRestartsOnce()
    {
        int builds = 0;
        Engine.AddScene("Level 1", () =>
        {
            builds++;
            Player();
        });
        SceneManager.LoadScene("Level 1");
        Engine.Step(0.02f);
        var manager = gm;
        manager.GameOver();
        Run(0.5f);
        manager.GameOver();
        Run(1f);
        // One build is the first load, so exactly one restart followed both GameOver calls.
        Assert.Equal(2, builds);
    }
}
