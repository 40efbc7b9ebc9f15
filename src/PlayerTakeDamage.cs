using UnityEngine;

/// <summary>
/// Player health; at 0 the game manager ends the game.
/// </summary>
public class PlayerTakeDamage : MonoBehaviour
{
    public float health = 10f;

    public void PTakeDamage(float amount)
    {
        health -= amount;
        if(health <= 0f)
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
}
