using UnityEngine;

/// <summary>
/// Aim down sights: zooms the camera and hides the weapon model and shot effect while Fire2 is
/// held.
/// </summary>
public class ADS : MonoBehaviour
{   //variables
    public Camera cam;
    public GameObject playerMouse;
    public GameObject shootEffect;
    public GameObject graphics;

    void Awake()
    {  
        // Starts visible so a weapon enabled mid-game is never left hidden.
        graphics.SetActive(true);
        shootEffect.SetActive(true);
    }

    void Update()
    { 
        if (Input.GetButtonDown("Fire2"))//if button held down
        {
            cam.fieldOfView = 40;//camera zoom
            graphics.SetActive(false);//make weapon's graphics inactive
            shootEffect.SetActive(false);
        }

        if (Input.GetButtonUp("Fire2"))//if button is released
        {
            // 90 is the normal field of view restored on release.
            cam.fieldOfView = 90;
            graphics.SetActive(true);
            shootEffect.SetActive(true);
        }
    }
}
