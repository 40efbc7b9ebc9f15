/*
 * Counts the seconds since this object started. When the player enters, it stops movement, frees
 * the cursor and shows the win screen with the rounded time and the secrets tally. Three seconds
 * later the game manager loads the next scene in build order.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTrigger : MonoBehaviour
{
    public GameObject winScreen;
    public PlayerMovement player;
    public AudioSource win;
    public AudioSource music;
    public Text timeUI;
    public Text secretsUI;
    public float maxSecrets = 7f;
    public float kills;
    public float secrets;
    private float timer;
    private int seconds;
    private int finalTime;

    void Start()
    {
        winScreen.SetActive(false);
    }

    void Update()
    {
        timer += Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            player.canMove = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            winScreen.SetActive(true);
            // Mathf.Round gives the nearest whole second, so 47.6 shows 48.
            timeUI.text = "TIME: " + Mathf.Round(timer) + " SECONDS";
            secretsUI.text = "SECRETS: " + secrets + "/" + maxSecrets;
            player.speed = 0;
            // The call is made by name after 3 seconds, so renaming next breaks the level change.
            Invoke("next", 3f);
        }
    }

    void next()
    {
        FindObjectOfType<GameManager>().NextLevel();
    }

}
