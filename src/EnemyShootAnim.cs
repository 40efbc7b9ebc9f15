/*
 * Switches an enemy's walk and attack animator flags as the player enters or leaves this trigger.
 */
using UnityEngine;

public class EnemyShootAnim : MonoBehaviour
{
    public Animator animator;
    public LookAt la;
    public string walkAnimName;
    public bool standGround;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
           animator.SetBool(walkAnimName, false);
        }
    }

    void OnTriggerExit(Collider other)
    {//if player is no longer in collider
        if(other.tag=="Player")
        {
            // Setting a back to true lets LookAt restart the walk animation the next time its ray
            // sees the player.
            la.a = true;
            animator.SetBool("canAttack", false);
            if(standGround == false)
            {
                animator.SetBool(walkAnimName, true);
            }
        }
    }
}
