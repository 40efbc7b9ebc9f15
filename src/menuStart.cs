/*
 * Shows the assigned panel when _menuStart is called.
 */
using UnityEngine;

public class menuStart : MonoBehaviour
{
    public GameObject panel;
    public void _menuStart()
    {
        panel.SetActive(true);
    }
}
