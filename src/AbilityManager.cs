using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the three unlockable abilities (E damage boost, Q grenade, F freeze) and their cooldown
/// readouts.
/// </summary>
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
    private float pistolOldDamage;
    private float shotgunOldDamage;
    private float rifleOldDamage;
    private float next = 0f;
    private float next1 = 0f;
    private float next2 = 0f;
    private float nextTimer = 0f;
    private float nextTimer1 = 0f;
    private float nextTimer2 = 0f;
    private bool startTimer = false;
    private bool startTimer1 = false;
    private bool startTimer2 = false;

    void Start()
    {   //sets tags to variables for weapons and enemies to be called later
        firePoint = GameObject.FindWithTag("firePoint").GetComponent<Transform>();
        parent = GameObject.FindWithTag("Parent").GetComponent<Transform>();
        // Timers start at full cooldown so the first countdown reads correctly.
        nextTimer = damageBoostCooldown;
        nextTimer1 = grenadeCooldown;
        nextTimer2 = freezeCooldown;
    }

    void Update()
    {   //cooldown timers for abilities
        // Each countdown only drives the UI text; the real cooldown gate is the matching next
        // field compared to Time.time.
        if(startTimer == true)
        {
        nextTimer -= Time.deltaTime;
        text.text = nextTimer.ToString("0");
        if(nextTimer <= 0)//cooldown finished
        {
            text.text = "-";
            startTimer = false;
        }
        }
       if(startTimer1 == true)
        {
        nextTimer1 -= Time.deltaTime;
        text1.text = nextTimer1.ToString("0");
        if(nextTimer1 <= 0)
        {
            text1.text = "-";
            startTimer1 = false;
        }
        }
       if(startTimer2 == true)
        {
        nextTimer2 -= Time.deltaTime;
        text2.text = nextTimer2.ToString("0");
        if(nextTimer2 <= 0)
        {
            text2.text = "-";
            startTimer2 = false;
        }
        }
            //ability
        if (Input.GetKeyDown("e") && Time.time > next && hasDamageBoost == true)//if key pressed and damage boost is unlocked
        {
            // Find returns null for an unequipped weapon, so only weapons currently under the
            // holder are boosted.
            if(parent.Find("Pistol") == true)//check if weapon is equiped, this makes sure no errors appear
            {
                pistol = parent.Find("Pistol").GetComponent<Gun>();
                // Old damage is captured on every press; pressing again while a boost is active is
                // blocked by the cooldown only if cooldown is at least the duration, otherwise the
                // boosted value would be saved as the old one.
                pistolOldDamage = pistol.damage;
                pistol.damage = pistolNewDamage;
                StartCoroutine (pistolDamageBuff());
                    // Every equipped weapon resets the same cooldown, so one press boosts all of
                    // them at once.
                    next = Time.time + damageBoostCooldown;
                    nextTimer = damageBoostCooldown;
                    startTimer = true;
            }
            if(parent.Find("Shotgun") == true)// ^^
            {
                shotgun = parent.Find("Shotgun").GetComponent<Shotgun>();
                shotgunOldDamage = shotgun.damage;
                shotgun.damage = shotgunNewDamage;
                StartCoroutine (shotgunDamageBuff());
                    next = Time.time + damageBoostCooldown;
                    nextTimer = damageBoostCooldown;
                    startTimer = true;
            }
            if(parent.Find("Rifle") == true)// ^^
            {
                rifle = parent.Find("Rifle").GetComponent<Gun>();
                rifleOldDamage = rifle.damage;
                rifle.damage = rifleNewDamage;
                StartCoroutine (rifleDamageBuff());
                next = Time.time + damageBoostCooldown;
                nextTimer = damageBoostCooldown;
                startTimer = true;
            }
        }

        if (Input.GetKeyDown("q") && Time.time > next1 && hasGrenade == true)
            {
                // Grenade spawns at the fire point facing the camera's direction.
                Instantiate(grenade, firePoint.position, firePoint.rotation);
                next1 = Time.time + grenadeCooldown;
                nextTimer1 = grenadeCooldown;
                startTimer1 = true;
            }

        if (Input.GetKeyDown("f") && Time.time > next2 && hasFreeze == true)
            {
                // Only enemies alive at the press are frozen; ones spawned later keep chasing.
                enemies = GameObject.FindGameObjectsWithTag("Enemy");//find all enemies and save them in a variable
                    for(int e = 0; e < enemies.Length; e++)//iterate through every enemy that has been saved
                    {
                    enemy = enemies[e].GetComponent<EnemyAI>();
                    // Pointing the target at the enemy itself makes the agent's destination its
                    // own position, so it stands still.
                    enemy.playerTransform = enemy.transform;//breaks link to player, freezing enemies
                    }
                StartCoroutine (freeze());
                next2 = Time.time + freezeCooldown;
                nextTimer2 = freezeCooldown;
                startTimer2 = true;
            }
    }
    IEnumerator pistolDamageBuff()//duration of the buff
    {   
        // Restores the value saved at press time after the buff duration.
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
        // Enemies are looked up again because some may have died during the freeze.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");//same as above
            for(int e = 0; e < enemies.Length; e++)
            {
            enemy = enemies[e].GetComponent<EnemyAI>();
            // Target becomes this component's transform, so enemies chase whatever object holds
            // the ability manager.
            enemy.playerTransform = transform;//resets enemy's target, ressuming where left off
            }
    }
}
