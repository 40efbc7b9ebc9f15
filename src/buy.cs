/*
 * Shop station that shows the player's prompt while the player is in range and shows its price on
 * a TextMesh. Pressing E with a score at least equal to the cost takes the cost from the score.
 * Depending on the flags, it then spawns obj at spawnPoint or raises the referenced enemy's kill
 * reward.
 */
using UnityEngine;

public class buy : MonoBehaviour
{   //variables
    PlayerMovement player;
    public GameObject enemy;
    public GameObject obj;
    public Transform spawnPoint;
    public AudioSource sound;
    public float cost = 150f;//amount to buy
    public bool moneyIncrease;
    public bool ammo_health;
    public TextMesh costText;
    public bool nextLevel;
    bool isInRange;

    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
        // The kill reward is set back to 10 on start, so upgrades bought earlier do not carry into
        // a new load.
        enemy.GetComponent<Enemy>().scoreAmount = 10;//sets the score to 10 kill
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            player.e.SetActive(true);//makes the visual cue appear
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
    {   //updaters
        costText.text = "-" + cost + "-";
        // The score is checked once, so with both flags set both purchases run and the cost is
        // taken twice.
        if(isInRange == true && Input.GetKeyDown("e") && player.score >= cost)//buy any item
        {
            if(ammo_health == true)//all of these return to respective codes
            {
                Instantiate(obj, spawnPoint.position, spawnPoint.rotation);
                player.score -= cost;
                sound.Play();
            }
            if(moneyIncrease == true)
            {
                enemy.GetComponent<Enemy>().scoreAmount += 10;
                player.score -= cost;
                sound.Play();
                // Each reward upgrade makes the next one pricier: 150, then 200, then 250.
                cost += 50;//increases cost
            }
        }
    }
}
