using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger that kills the player on leaving the level bounds.
/// </summary>
public class KillZone : MonoBehaviour
{   
    public GameObject player; //sets sensor

    void OnTriggerEnter(Collider other)//when player goes out of bounds
    {
        if(other.tag=="Player")
        {
            // Damage far above any health so one touch kills.
            player.GetComponent<PlayerTakeDamage>().PTakeDamage(99999f);//insta kill player
        }
    }
}
