using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pickup that unlocks the grenade ability and shows its UI.
/// </summary>
public class AbilityPickUp : MonoBehaviour
{   //variables
    public AbilityManager am;//script reference
    pickUp pickUp;//same
    public GameObject grenadeUI;

    void Start()
    {    
        // The pickup sound player is found by the "as" tag and must exist in the scene.
        pickUp = GameObject.FindWithTag("as").GetComponent<pickUp>();
    }

    void OnTriggerEnter(Collider other)
    {//if player walks into pick up
        if(other.tag=="Player")
        {   grenadeUI.SetActive(true);
            am.hasGrenade = true;//unlock grenade ability
            pickUp.play();//play pick up sound
            Destroy(gameObject);//destroy self
        }
    }
}
