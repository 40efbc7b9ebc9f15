/*
 * Runs three unlockable player abilities on keys: E raises the damage of whichever of the Pistol,
 * Shotgun and Rifle are direct children of the "Parent" holder, Q spawns a grenade at the fire
 * point, and F stops every "Enemy"-tagged EnemyAI from chasing for a while. Each ability needs its
 * has- flag set and Time.time past its next- timestamp. A separate countdown and running flag
 * drive its UI number down to zero, where the text becomes "-". Coroutines started on use restore
 * the saved damage or re-target the enemies once the duration ends. Start must run before any key
 * press because it looks up the fire point and the holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AbilityManager : MonoBehaviour
{   //variables
    public float damageBoostDuration = 5f;
    public float freezeDuration = 5f;
    public float damageBoostCooldown = 5f;
    public float grenadeCooldown = 5f;
    public float freezeCooldown = 5f;
    public float pistolNewDamage = 5f;
    public float shotgunNewDamage = 5f;
    public float rifleNewDamage = 5f;
    public bool hasGrenade = false;
    public bool hasFreeze = false;
    public bool hasDamageBoost = false;
    private Transform parent;
    private Gun pistol;
    private Shotgun shotgun;
    private Gun rifle;
    private Transform firePoint;
    private GameObject[] enemies;
    private EnemyAI enemy;
    public GameObject grenade;
    public Text text;
    public Text text1;
    public Text text2;
    /// <summary>
    /// Damage each weapon had at the moment E was pressed; the matching coroutine writes it back.
    /// If the cooldown were shorter than the boost duration, a second press would save the already
    /// boosted value here.
    /// </summary>
    private float pistolOldDamage;
    private float shotgunOldDamage;
    private float rifleOldDamage;
    private float nextDamageBoost = 0f;
    private float nextGrenade = 0f;
    private float nextFreeze = 0f;
    private float damageBoostTimer = 0f;
    private float grenadeTimer = 0f;
    private float freezeTimer = 0f;
    private bool damageBoostTimerRunning = false;
    private bool grenadeTimerRunning = false;
    private bool freezeTimerRunning = false;

    void Start()
    {   //sets tags to variables for weapons and enemies to be called later
        firePoint = GameObject.FindWithTag("firePoint").GetComponent<Transform>();
        parent = GameObject.FindWithTag("Parent").GetComponent<Transform>();
        // Timers begin at full cooldown but only count down while their running flag is true.
        damageBoostTimer = damageBoostCooldown;
        grenadeTimer = grenadeCooldown;
        freezeTimer = freezeCooldown;
    }

    void Update()
    {   //cooldown timers for abilities
        if(damageBoostTimerRunning == true)
        {
        damageBoostTimer -= Time.deltaTime;
        // The "0" format rounds to whole seconds, so 3.6 shows "4".
        text.text = damageBoostTimer.ToString("0");
        // The timer can dip slightly below zero in the last frame; clearing the flag stops it
        // there.
        if(damageBoostTimer <= 0)//cooldown finished
        {
            text.text = "-";
            damageBoostTimerRunning = false;
        }
        }
       if(grenadeTimerRunning == true)
        {
        grenadeTimer -= Time.deltaTime;
        text1.text = grenadeTimer.ToString("0");
        if(grenadeTimer <= 0)
        {
            text1.text = "-";
            grenadeTimerRunning = false;
        }
        }
       if(freezeTimerRunning == true)
        {
        freezeTimer -= Time.deltaTime;
        text2.text = freezeTimer.ToString("0");
        if(freezeTimer <= 0)
        {
            text2.text = "-";
            freezeTimerRunning = false;
        }
        }
            //ability
        if (Input.GetKeyDown("e") && Time.time > nextDamageBoost && hasDamageBoost == true)//if key pressed and damage boost is unlocked
        {
            // Transform.Find returns null when no direct child has that name, and the null
            // converts to false, so a weapon that is not held is skipped.
            if(parent.Find("Pistol") == true)//check if weapon is equiped, this makes sure no errors appear
            {
                pistol = parent.Find("Pistol").GetComponent<Gun>();
                pistolOldDamage = pistol.damage;
                pistol.damage = pistolNewDamage;
                StartCoroutine (pistolDamageBuff());
                    // Every held weapon sets the same cooldown values, so holding two of them
                    // writes identical results twice.
                    nextDamageBoost = Time.time + damageBoostCooldown;
                    damageBoostTimer = damageBoostCooldown;
                    damageBoostTimerRunning = true;
            }
            if(parent.Find("Shotgun") == true)// ^^
            {
                shotgun = parent.Find("Shotgun").GetComponent<Shotgun>();
                shotgunOldDamage = shotgun.damage;
                shotgun.damage = shotgunNewDamage;
                StartCoroutine (shotgunDamageBuff());
                    nextDamageBoost = Time.time + damageBoostCooldown;
                    damageBoostTimer = damageBoostCooldown;
                    damageBoostTimerRunning = true;
            }
            if(parent.Find("Rifle") == true)// ^^
            {
                rifle = parent.Find("Rifle").GetComponent<Gun>();
                rifleOldDamage = rifle.damage;
                rifle.damage = rifleNewDamage;
                StartCoroutine (rifleDamageBuff());
                nextDamageBoost = Time.time + damageBoostCooldown;
                damageBoostTimer = damageBoostCooldown;
                damageBoostTimerRunning = true;
            }
        }

        if (Input.GetKeyDown("q") && Time.time > nextGrenade && hasGrenade == true)
            {
                Instantiate(grenade, firePoint.position, firePoint.rotation);
                nextGrenade = Time.time + grenadeCooldown;
                grenadeTimer = grenadeCooldown;
                grenadeTimerRunning = true;
            }

        if (Input.GetKeyDown("f") && Time.time > nextFreeze && hasFreeze == true)
            {
                // Enemies are looked up on each press, so only those present now are frozen; ones
                // spawned during the freeze keep chasing.
                enemies = GameObject.FindGameObjectsWithTag("Enemy");//find all enemies and save them in a variable
                    for(int e = 0; e < enemies.Length; e++)//iterate through every enemy that has been saved
                    {
                    enemy = enemies[e].GetComponent<EnemyAI>();
                    // With the target set to its own transform, EnemyAI's destination becomes the
                    // enemy's current position, so it stops in place.
                    enemy.playerTransform = enemy.transform;//breaks link to player, freezing enemies
                    }
                StartCoroutine (freeze());
                nextFreeze = Time.time + freezeCooldown;
                freezeTimer = freezeCooldown;
                freezeTimerRunning = true;
            }
    }
    /// <summary>
    /// Restores through the pistol field, which a later E press can point at a different instance
    /// before this wait ends.
    /// </summary>
    IEnumerator pistolDamageBuff()//duration of the buff
    {   
        yield return new WaitForSeconds(damageBoostDuration);
        pistol.damage = pistolOldDamage;//return damage to original amount
    }
    IEnumerator shotgunDamageBuff()//^^
    {   
        yield return new WaitForSeconds(damageBoostDuration);
        shotgun.damage = shotgunOldDamage;
    }
    IEnumerator rifleDamageBuff()//^^
    {   
        yield return new WaitForSeconds(damageBoostDuration);
        rifle.damage = rifleOldDamage;
    }
    IEnumerator freeze()
    {   yield return new WaitForSeconds(freezeDuration);
        // Looked up again after the wait, so enemies killed during the freeze are not touched.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");//same as above
            for(int e = 0; e < enemies.Length; e++)
            {
            enemy = enemies[e].GetComponent<EnemyAI>();
            // The new target is the transform this component sits on.
            enemy.playerTransform = transform;//resets enemy's target, ressuming where left off
            }
    }
}
