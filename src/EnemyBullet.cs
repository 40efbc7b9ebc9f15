/*
 * Pushes the bullet forward each frame and damages the player on contact. It is destroyed on
 * touching anything not tagged Enemy or EnemyAttack.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{   //variables
    public float force = 100f;
    public float damage = 2f;
    public Rigidbody rb;
    public GameObject hitEffect;

    void Update()
    {
        // Force is added every frame and never removed, so the bullet keeps speeding up.
        rb.AddForce(transform.forward * force * Time.deltaTime); //moves projectile
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            other.transform.GetComponent<PlayerTakeDamage>().PTakeDamage(damage);//damages player
        }

        // A player hit also reaches this check and destroys the bullet.
        if(other.tag != "Enemy" && other.tag != "EnemyAttack")//so enemies don't damage themselves
        {
            Destroy(gameObject);
        }
    }
}
