using UnityEngine;

/// <summary>
/// Room door: closes and spawns enemies on entry, or opens once the enemy group has no children
/// left.
/// </summary>
public class DoorTrigger : MonoBehaviour
{   //variables
    public Animator animator;
    public GameObject roomEnemies;
    public AudioSource spawn;
    public bool one;
    public string animName;

    void Start()
    {//tells what rooms are what
        if(one == false)//one doors don't have a room
        {
            // Room enemies stay hidden until the player enters.
            roomEnemies.SetActive(false);
        }
    }

    void Update()
    {  
        // Checked every frame, so the open animation is played again each frame once cleared.
        if(one == true && roomEnemies.transform.childCount <= 0)//if it has no room AND enemies in room are dead
        {   
            animator.Play(animName);
        }
    }

    void OnTriggerEnter(Collider other)//if a player walks through door
    {
        if(other.tag == "Player" && one == false)
        {
            animator.Play("DoorClose");
            roomEnemies.SetActive(true);
        }
    }

}
