using System.Collections;
using UnityEngine;

/// <summary>
/// Number keys pick the weapon under the holder; guns don't fire while the switch lasts.
/// </summary>
public class WeaponSwitching : MonoBehaviour
{   //variables
    public bool isSwitchingWeapons;
    public float switchTime = 0.5f;

    void Update()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            if(Input.GetKeyDown((i + 1).ToString()))//key "1" is the first weapon
            {
                for(int c = 0; c < transform.childCount; c++)
                {
                    transform.GetChild(c).gameObject.SetActive(c == i);//only the picked weapon is active
                }
                StartCoroutine(switchWeapons());
            }
        }
    }

    IEnumerator switchWeapons()
    {
        isSwitchingWeapons = true;
        yield return new WaitForSeconds(switchTime);
        isSwitchingWeapons = false;
    }
}
