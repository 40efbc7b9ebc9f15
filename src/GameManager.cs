/*
 * Keeps a single game manager across scene loads through a static instance and offers scene-change
 * helpers for UI calls. GameOver schedules one restart of the current scene after resartDelay.
 * Other methods load scenes by build index or by name, quit the game, play a click or run the
 * floor animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{   
    public float resartDelay = 1f;
    public AudioSource click;
    public Animator floorAnim;
    static GameManager instance = null;

    public Vector3 lastCheckPointPos = new Vector3(0, 0, 0);

    private bool gameHasEnded = false;

    void Start()
    {
        // Resets the time scale to normal speed.
        Time.timeScale = 1f;
    }

    void Awake()
    {   // One game manager is kept across scene loads, so the last checkpoint survives a restart.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void GameOver ()
    {
        // The flag makes repeated GameOver calls before the reload schedule only one Restart.
        if (gameHasEnded == false)
        {
            gameHasEnded = true;
            Invoke("Restart", resartDelay);
        }
    }

    void Restart()
    {
        // The flag must be cleared here because this object survives the reload and would
        // otherwise ignore every later GameOver.
        gameHasEnded = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void NextLevel()
    {
        // Loads the next scene in build order, so from index 2 it loads index 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    
    public void level1()
    {
        // Scenes loaded by name need that exact name in the build settings.
        SceneManager.LoadScene("Level 1");
    }
    
    public void quit()
    {
        Application.Quit();
    }
    
    public void _click()
    {
        click.Play();
    }
    
    public void infinite()
    {
        SceneManager.LoadScene("ARLO infinite");
    }
    
    public void nextFloor()
    {
        floorAnim.Play("nextFloor");
    }
    
    public void menu()
    {
        SceneManager.LoadScene("Menu");
    }
}
