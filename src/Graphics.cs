using UnityEngine;

/// <summary>
/// Billboard turning the sprite toward the player on the horizontal plane only.
/// </summary>
public class Graphics : MonoBehaviour
{   //variables
    Vector3 target;
    Transform playerTransform;

    void Start() //accesses player's transform
    {   playerTransform = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    void Update()
    {   //flat camera angle for hitbox, and flat 2D image for model
        // Uses its own height so the sprite never tilts up or down.
        target = new Vector3 (playerTransform.position.x, transform.position.y, playerTransform.position.z);
        // Looks at the point mirrored through itself, so forward faces away from the player and
        // the sprite's front shows.
        transform.LookAt(2 * transform.position - target);
    }
}
