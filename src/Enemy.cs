using UnityEngine;

/// <summary>
/// Enemy health, kill reward and death effect.
/// </summary>
public class Enemy : MonoBehaviour
{   //variables
    public float health = 5f;
    public float scoreAmount = 10f;
    public GameObject ps;
    public GameObject deathPoint;
    public GameObject SpawnEffect;
    public Animator animator;
    PlayerMovement player;
    public bool infinite;
    public float scaleAmount = 1f;
    Vector3 scale;
    public float radius = 10f;
    public float barrelDamage = 7f;
    EndTrigger et;

    void Start() //sets tag to variable to call references later
    {   et = GameObject.FindWithTag("EndTrigger").GetComponent<EndTrigger>();
        scale = new Vector3 (scaleAmount, scaleAmount, scaleAmount);
        player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
    }

    void Awake()
    {
        // Runs in Awake so the spawn effect appears as soon as the enemy is created, before Start.
        Instantiate(SpawnEffect, deathPoint.transform.position, deathPoint.transform.rotation);//play spawn effect
    }

    public void TakeDamage (float amount)
    {
        if(health <= 0f) return;//already dead: later hits before the deferred destroy are ignored
        health -= amount;
        if(health <= 0f)
        {   et.kills++;
            Die();
        }
    }

    void Die()
    {   
        if(infinite)
        {
            // Infinite mode gives a flat 50 xp plus the score value set by the shop.
            player.xp = player.xp + 50f;
            player.score = player.score + scoreAmount;//increase player's score
            animator.Play("scoreIncreaseAnim");//show that in the UI
        }
        // Changes the death effect prefab's scale, which persists for later spawns from it.
        ps.transform.localScale = scale;//sets size of death effect to size of enemy
        Instantiate(ps, deathPoint.transform.position, deathPoint.transform.rotation);//plays death effect
        Destroy(gameObject);//destroys enemy
    }
}
