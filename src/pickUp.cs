using UnityEngine;

/// <summary>
/// Pick-up sounds, found by the "as" tag.
/// </summary>
public class pickUp : MonoBehaviour
{
    public AudioSource pickUpSound;
    public AudioSource healthSound;

    public void play()
    {
        pickUpSound.Play();
    }

    public void playHealth()
    {
        healthSound.Play();
    }
}
