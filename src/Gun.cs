/*
 * Fires either a raycast hit or a spawned projectile from firePoint while Fire1 is held. A shot
 * needs ammo or infiniteAmmo, must not fall during a weapon switch, and must come after the rate
 * limit has passed. Raycast hits damage an Enemy or an ExplosiveBarrel and leave an impact object.
 * Update caps ammo at 999.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour
{   //variables
    public float damage = 1f;
    public Transform firePoint;
    public float reloadTime = 1f;
    public float firerate = 1f;
    public float spread = 10f;
    public float range = 99999f;
    public int ammo = 50;
    public bool canShoot = true;
    public ParticleSystem muzzleFlash;
    public GameObject impact;
    public GameObject switcher;
    public Animator animator;
    public LayerMask mask;
    public AudioSource gunShot;
    private float nextTimeToFire;
    public Text ammoGUI;
    public GameObject _projectile;
    public string shootAnim;
    public string idleAnim;
    public bool projectile;
    public bool infiniteAmmo;

    /// <summary>
    /// Input is read in the fixed physics step, so the shot rate is also limited by how often that
    /// step runs.
    /// </summary>
    void FixedUpdate()
    {   
        ammoGUI.text = ammo.ToString();//updates ammo text
        if (!infiniteAmmo)
        {
            // With infiniteAmmo, canShoot keeps whatever value it was last given.
            if(ammo <= 0) //cant shoot if ammo 0
            {
                canShoot = false;
            }
            else canShoot = true;
        }
        WeaponSwitching _switch = switcher.transform.GetComponent<WeaponSwitching>();//access 'switch' script with saved variable name
        // nextTimeToFire is Time.time plus 1/firerate, so a firerate of 4 allows one shot every
        // 0.25 seconds.
        if(Input.GetButton("Fire1") && Time.time >= nextTimeToFire && !_switch.isSwitchingWeapons && canShoot)//create cooldown
            {
                if(!projectile)
                {
                    RaycastShoot();
                }
                else
                {
                   ProjectileShoot(); 
                }
            }
    }

    void Update()
    {
        // A pickup that brings ammo to 1005 is cut back to 999 here, so the text can show the
        // higher value for a moment.
        if(ammo > 999)//max ammo
        {
            ammo = 999;
        }
    }
    
    void RaycastShoot()//shooting method
    {
        gunShot.Play();
        animator.Play(shootAnim);
        muzzleFlash.Play();//play muzzle flash
        if (!infiniteAmmo)
        {
            ammo--;//subtract ammo
        }
        RaycastHit hit;//find location of shots with rays
        // The random offset can be up to spread units long against a forward vector of length one.
        // With the default 10, a shot can leave at almost any angle, while 0.1 keeps it within
        // about 6 degrees.
        if (Physics.Raycast(firePoint.transform.position, (firePoint.forward + Random.insideUnitSphere * spread).normalized, out hit, range, mask))//maincodeforweapons
        {
            
            Enemy enemy = hit.transform.GetComponent<Enemy>();
            if(enemy != null)
            {
                enemy.TakeDamage(damage);//access TakeDamage in 'enemy' script
            }
            
            ExplosiveBarrel explosiveBarrel = hit.transform.GetComponent<ExplosiveBarrel>();
            if(explosiveBarrel != null)
            {
                explosiveBarrel.BTakeDamage(damage);
            }

            // The impact is placed at the hit point and faces out along the surface normal, and
            // only when something in mask was hit.
            Instantiate(impact, hit.point, Quaternion.LookRotation(hit.normal));//makes bullet holes
        }
        nextTimeToFire = Time.time + 1f/firerate;
    }   

    void ProjectileShoot()//create a different shooting method if it has projectiles
    {
        // The projectile is spawned at the fire point and is responsible for its own movement and
        // damage.
        Instantiate(_projectile, firePoint.position, firePoint.rotation);//creates projectile
        nextTimeToFire = Time.time + 1f/firerate;
        gunShot.Play();
        animator.Play(shootAnim);
        muzzleFlash.Play();//play muzzle flash
        if (!infiniteAmmo)
        {
            ammo--;//subtract ammo
        }
        nextTimeToFire = Time.time + 1f/firerate;
    }
}
