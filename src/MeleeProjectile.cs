using UnityEngine;

/// <summary>
/// Player melee projectile that damages enemies it passes through.
/// </summary>
public class MeleeProjectile : MonoBehaviour
{   
    public float force = 10000f;
    public float damage = 1f;
    public Rigidbody rb;
    public GameObject ps;
    Enemy enemy;

    void Update()
    {   //when projectile is instantiated, it will move forward
        // Pushed every frame, so it keeps speeding up until removed.
        rb.AddForce(force * transform.forward * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)//if enemy is hit
    {
        // Tag check assumes every "Enemy" object has an Enemy component.
        if(other.tag == "Enemy")//damages enemy
        {
            enemy = other.GetComponent<Enemy>();
            enemy.TakeDamage(damage);
            // The projectile stays after hitting and can damage more enemies.
            Instantiate(ps, transform.position, transform.rotation);
        }
    }
}
