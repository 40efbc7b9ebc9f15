/*
 * Destroys its object after destroyTimer seconds, or sooner when it enters a trigger.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{   //variables
    public float destroyTimer = 2f;
    public bool destroyOnGround = true;

    void Awake()
    {  
        Destroy(gameObject, destroyTimer);
    }
    
    void OnTriggerEnter(Collider other)
    {
        // && binds tighter than ||, so touching the player destroys it even when destroyOnGround
        // is false.
        if(other.CompareTag("Ground") && destroyOnGround == true || other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
