/*
 * Loads a scene by name through Unity's SceneManager, for buttons and helpers.
 */
using UnityEngine.SceneManagement;

public static class SceneTools
{
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
