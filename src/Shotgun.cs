/*
 * Fires volleys of hitscan pellets while Fire1 is held. Each physics step refreshes the ammo text,
 * and shoots only when the cooldown has passed, the switcher's WeaponSwitching is not mid-switch
 * and ammo is left. Shoot plays sound, animation and flash, spends one ammo for the whole volley,
 * and casts one ray per pellet. Each ray damages any Enemy or ExplosiveBarrel it hits and leaves
 * an impact copy at the hit point.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player shotgun: each shot casts several hitscan pellets, with ammo and fire rate.
/// </summary>
public class Shotgun : MonoBehaviour
{   //variables
    public float damage = 1f;
    public int pellets = 6;
    public Transform firePoint;
    public float firerate = 1f;
    public float spread = 0.1f;
    public float range = 99999f;
    public int ammo = 20;
    public ParticleSystem muzzleFlash;
    public GameObject impact;
    public GameObject switcher;
    public Animator animator;
    public LayerMask mask;
    public AudioSource gunShot;
    private float nextTimeToFire;
    public Text ammoGUI;
    public string shootAnim;

    void FixedUpdate()
    {
        ammoGUI.text = ammo.ToString();//updates ammo text
        WeaponSwitching _switch = switcher.transform.GetComponent<WeaponSwitching>();
        if(Input.GetButton("Fire1") && Time.time >= nextTimeToFire && !_switch.isSwitchingWeapons && ammo > 0)
        {
            Shoot();
        }
    }

    void Shoot()
    {
        gunShot.Play();
        animator.Play(shootAnim);
        muzzleFlash.Play();
        ammo--;//one ammo a shot, however many pellets
        for(int i = 0; i < pellets; i++)
        {
            RaycastHit hit;
            // A random offset up to spread long is added to the forward unit vector before
            // normalizing, so spread 0 sends every pellet along one line.
            if (Physics.Raycast(firePoint.transform.position, (firePoint.forward + Random.insideUnitSphere * spread).normalized, out hit, range, mask))
            {
                Enemy enemy = hit.transform.GetComponent<Enemy>();
                if(enemy != null)
                {
                    enemy.TakeDamage(damage);
                }
                ExplosiveBarrel explosiveBarrel = hit.transform.GetComponent<ExplosiveBarrel>();
                if(explosiveBarrel != null)
                {
                    explosiveBarrel.BTakeDamage(damage);
                }
                Instantiate(impact, hit.point, Quaternion.LookRotation(hit.normal));//makes bullet holes
            }
        }
        // With firerate 1 the next volley may come 1 s later, with firerate 4 after 0.25 s.
        nextTimeToFire = Time.time + 1f/firerate;
    }
}
