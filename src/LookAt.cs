using UnityEngine;

/// <summary>
/// Turns the enemy toward the player and uses a forward ray for line of sight to allow moving and
/// shooting.
/// </summary>
public class LookAt : MonoBehaviour
{   //variables
    Transform playerTransform;
    public GameObject enemy;
    public GameObject enemyAttack;
    public EnemyShoot es;
    public EnemyAI eai;
    /// <summary>
    /// Set to false after starting the walk animation so it starts once per sighting;
    /// EnemyShootAnim sets it back.
    /// </summary>
    public bool a = true;
    bool b = true;
    public bool infinite;
    public string walkAnimName;

    void Start()
    {
        playerTransform = GameObject.FindWithTag("Player").GetComponent<Transform>();//sets player's transform to a variable
    }

    void Update()
    {   //sets enemy to look at player
        // Turning first makes the ray below point at the player.
        transform.LookAt(playerTransform);
         RaycastHit hit;
        if (infinite == false)
        {
            // The hit can be the enemy's own collider, which blocks neither moving nor shooting.
            if(Physics.Raycast (transform.position, transform.forward, out hit, 99999f))//finds location of rays (origin,direction,floatmax)
        {
            if(hit.transform.tag == "Player")//if ray hits player's hurtbox
            {   
                EnemyShoot es = enemyAttack.GetComponent<EnemyShoot>();
                if(a == true && eai.standGround == false)
                {
                        es.animator.SetBool(walkAnimName, true);//start walking animation
                    a = false;
                }
                es.canShoot1 = true;//makes so if player isn't directly in line with enemy, enemy can still shoot
                // Once seen, the enemy keeps chasing even after losing sight.
                enemy.GetComponent<EnemyAI>().canMove = true; //makes enemy move

            }
            
            // Any other blocker, such as a wall, stops shooting but not moving.
            if(hit.transform.tag != "Player" && hit.transform.tag != "Enemy" && hit.transform.tag != "EnemyAttack" )
            {
                enemyAttack.GetComponent<EnemyShoot>().canShoot1 = false; //stops enemy from attacking if stuff like walls blocks enemy forward raycast
            }
        }
        }


        else
        {
            // Infinite mode skips line of sight, so enemies always chase and may shoot.
            enemy.GetComponent<EnemyAI>().canMove = true; //makes enemy move
            enemyAttack.GetComponent<EnemyShoot>().canShoot1 = true;
        }
    }
}
