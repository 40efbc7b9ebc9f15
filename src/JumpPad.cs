using UnityEngine;

/// <summary>
/// Flag set while the player stands on the pad, read by player movement.
/// </summary>
public class JumpPad : MonoBehaviour
{   
    public bool jump; //global variable, so can be accessed in 'PlayerMovement'

    void OnTriggerEnter(Collider other)//if checks if player has walked into it
    {
        if(other.tag=="Player")
        {
            // Stays true until the player leaves the trigger.
            jump = true;
        }
    }

    void OnTriggerExit(Collider other)//if checks if player is still walking on it
    {
        if(other.tag=="Player")
        {
            jump = false;
        }
    }
}
