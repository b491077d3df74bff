/*
 * Keyboard shortcuts for moving between scenes: R reloads the active scene and L loads the next
 * one by build index, wrapping past the last of levelCount scenes.
 */
using UnityEngine;

public class Cheats : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            LoadNextLevel();
        }
        else if(Input.GetKeyDown(KeyCode.R))
        {
            LoadCurrentLevel();
        }
    }

    private void LoadCurrentLevel()
    {
        int currentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
         UnityEngine.SceneManagement.SceneManager.LoadScene(currentLevel);
    }

    private void LoadNextLevel()
    {
        int currentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        Debug.Log(currentLevel + " " + (currentLevel+1)%levelCount);
        // The modulo wraps the index: from build index 6 with levelCount 7, (6 + 1) % 7 loads
        // scene 0.
        UnityEngine.SceneManagement.SceneManager.LoadScene((currentLevel + 1) % levelCount);
    }
    int levelCount = 7;
}
