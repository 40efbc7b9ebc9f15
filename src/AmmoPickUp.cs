using UnityEngine;

/// <summary>
/// Ammo pickup that adds ammo to a named weapon, or to the shotgun when flagged.
/// </summary>
public class AmmoPickUp : MonoBehaviour
{   //variables
    public int ammoAmount = 2;
    Gun gun;//script reference
    Shotgun _shotgun;//^^
    pickUp pickUp;//^^
    Transform parent;
    public bool shotgun;
    public bool display;
    public string weaponName;

    void OnTriggerEnter(Collider other)
    {
        // Display copies, such as shop items, never get collected.
        if(other.tag=="Player" && display == false)//if player walks into it
        {   // Looked up on each pickup, so the named weapon must already be under the holder or Find
            // fails.
            parent = GameObject.FindWithTag("Parent").GetComponent<Transform>();
            gun = parent.Find(weaponName).GetComponent<Gun>();//defines what weapon is current
            pickUp = GameObject.FindWithTag("as").GetComponent<pickUp>();
            pickUp.play(); //play sound
            if(shotgun == false)
            {
                gun.ammo = gun.ammo + ammoAmount;
                Destroy(gameObject);
            }
            else
            {
                // The shotgun uses its own script, so it is found by fixed name rather than
                // weaponName.
                _shotgun = parent.Find("Shotgun").GetComponent<Shotgun>();//looks for specific weapon
                _shotgun.ammo = _shotgun.ammo + ammoAmount;
                Destroy(gameObject);
            }
        }
    }
}
