/*
 * Loads the scene at build index 2, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChange : MonoBehaviour {
    public void ChangeLevel()
    {
        SceneManager.LoadScene(2);
    }
}
