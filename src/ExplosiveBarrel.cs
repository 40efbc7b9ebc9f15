/*
 * Loses health when hit and explodes once health reaches zero. The explosion plays a sound and
 * effect, then damages every Enemy and PlayerTakeDamage found on colliders within radius.
 */
using UnityEngine;

public class ExplosiveBarrel : MonoBehaviour
{   //variables
    public float health = 2f;
    public float damage = 8f;
    public float radius = 10f;
    public GameObject explosionEffect;
    public AudioSource boom;

    public void BTakeDamage(float amount)
    {
        // Stops a second explosion if more hits arrive before Destroy takes effect.
        if(health <= 0f) return;//already exploded: later hits before the deferred destroy are ignored
        health -= amount;
        if(health <= 0f)
        {
            Explode();
        }
    }

    void Explode()
    {
        boom.Play();
        Instantiate(explosionEffect, transform.position, transform.rotation);//play explosion
        // Each collider in range is handled on its own, so an object with two colliders inside the
        // sphere takes the damage twice.
        Collider[] colsToDestroy = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider col in colsToDestroy)
        {   
            Enemy e = col.GetComponent<Enemy>();
            if(e != null)
            {
                e.TakeDamage(damage);
            }
            PlayerTakeDamage p = col.GetComponent<PlayerTakeDamage>();
            if(p != null)
            {
                p.PTakeDamage(damage);
            }
        }
        // Destroy takes effect at the end of the frame.
        Destroy(gameObject);
    }
}
