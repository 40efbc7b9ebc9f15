using UnityEngine;

/// <summary>
/// Fires projectiles while the player is inside the sensor and in line of sight.
/// </summary>
public class EnemyShoot : MonoBehaviour
{   //variables
    public GameObject projectile;
    public Transform shootPoint;
    public float fireRate = 1f;//cooldown seconds
    public float delay = 1f;
    private bool _isWalking = false;
    private float timer = 0f;
    public bool canShoot1;
    public bool attacking;
    public string attackName;
    public bool canShoot;
    public float wait = 0.5f;//wait a moment before shooting
    public Animator animator;
    bool a;

    void Update()
    {   
        // Needs sensor range, line of sight from LookAt, and attacking.
        if(canShoot == true && canShoot1 == true && attacking == true)//if player is in range and is in raycast's collider
        {
            animator.SetBool("canAttack", false);
            timer += Time.deltaTime;
            if (timer > wait)//wait
            {
                Shoot();//shoot method
                // Subtracting the fire rate goes below zero, so later shots wait wait+fireRate,
                // e.g. 0.5+1 gives 1.5 seconds.
                timer -= fireRate;
            }
        }
    }

    void OnTriggerEnter(Collider other)//enemy sensor
    {
        if(other.tag=="Player")//is player
        {
            attacking = true;
            canShoot = true;
        }
    }

    /// <summary>
    /// Leaving stops shooting, but the timer keeps its value for the next entry.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(other.tag=="Player")//^
        {
            attacking = false;
            canShoot = false;
        }
    }

    void Shoot()
    {
        // Keeps attacking set so shooting continues while the player stays in range.
        attacking = true;
        animator.SetBool("canAttack", true);
        Instantiate(projectile, shootPoint.position, shootPoint.rotation);//instantiate projectile
    }
}
