using UnityEngine;

/// <summary>
/// Pickup that heals the player by a set amount.
/// </summary>
public class HealthPickUp : MonoBehaviour
{   //variables
    public float healAmount = 2f;
    public PlayerTakeDamage player;
    pickUp pickUp;
    public bool display;

    void OnTriggerEnter(Collider other)
    {   
        pickUp = GameObject.FindWithTag("as").GetComponent<pickUp>();
        if(other.tag=="Player" && display == false)//if pick up is walked into - if it is a display, nothing happens
        {   
            pickUp.playHealth();
            // No cap is applied here, so health can go over its start value.
            player.health = player.health + healAmount;
            Destroy(gameObject);
        }
    }
}
