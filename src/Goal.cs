/*
 * When the player enters the trigger, the object tagged "GM" is destroyed and the next scene in
 * build order is loaded. After the last scene, "MainMenu" is loaded instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour
{
    public int numberScenes;
    public int currentScene;

    void Awake()
    {
        numberScenes = SceneManager.sceneCountInBuildSettings;
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Destroy(GameObject.FindGameObjectWithTag("GM"));
            PlayGame();
        }
    }

    public void PlayGame()
    {
        // With 5 scenes in the build, index 4 gives 4+1 == 5 and loads "MainMenu". Index 2 loads
        // scene 3.
        if (currentScene + 1 == numberScenes)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
