using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Animations;

/// <summary>
/// Weapon pickup that attaches a gun to the player's weapon holder.
/// </summary>
public class GunPickUp : MonoBehaviour
{   //variables
    public GameObject WeaponHolder;
    public GameObject gun;
    public GameObject canvas;
    public AudioSource pickUp;
    public bool firstWeapon = true;
    public bool active;

    void Start()
    {   
    }

    void OnTriggerEnter(Collider other)//collision detection
    {
        if(other.tag=="Player")
        {   this.pickUp.Play();//make sound
            // Only the first weapon is turned on, so later ones stay hidden until switched to.
            if(firstWeapon == true)//if it's a weapon that's the only one player has
            {
                gun.SetActive(true);//make it active (start game inactive)
            }
            // Changes the parent, so ability and ammo lookups by name find it.
            gun.transform.SetParent(WeaponHolder.transform);//makes weapon a child of the weapon holder
            Destroy(gameObject);//destory weapon pickup
        }
    }
}
