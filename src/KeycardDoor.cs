/*
 * Shows the player's prompt while the player is inside this trigger. Pressing E there opens the
 * door when hasKeycard is true, and otherwise shows "Requires Keycard" for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeycardDoor : MonoBehaviour
{
    public bool hasKeycard;
    public bool isInRange;
    public Animator door;
    public PlayerMovement player;
    public Text text;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            player.e.SetActive(true);
            isInRange = true;
        }
    }

        void OnTriggerExit(Collider other)
    {
        if(other.tag=="Player")
        {
            player.e.SetActive(false);
            isInRange = false;
        }
    }

    void Update()
    {   
        // This check and the one below need opposite hasKeycard values, so only one runs per key
        // press.
        if(isInRange == true && Input.GetKeyDown("e") && hasKeycard == true)
        {
            door.Play("keycardDoorOpen");
        }

        if(isInRange == true && Input.GetKeyDown("e") && hasKeycard == false)
        {
            text.text = "Requires Keycard";
            // Each press schedules its own clear, so an earlier clear can blank the text sooner
            // than two seconds after a later press.
            Invoke("clearText", 2f);
        }
    }

    void clearText()
    {
        text.text = "";
    }
}
