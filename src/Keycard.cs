/*
 * Finds the door tagged "KeycardDoor" at start. When the player touches this trigger, it plays the
 * pickup sound, gives that door its keycard and destroys the card object.
 */
using UnityEngine;

public class Keycard : MonoBehaviour
{
    KeycardDoor door;
    public GameObject card;
    pickUp pickUp;

    void Start()
    {
        door = GameObject.FindWithTag("KeycardDoor").GetComponent<KeycardDoor>();
        pickUp = GameObject.FindWithTag("as").GetComponent<pickUp>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            pickUp.play();
            door.hasKeycard = true;
            Destroy(card);
        }
    }
}
