using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScence : MonoBehaviour
{
    /// <summary>
    /// Loads the scene of that name.
    /// </summary>
    public static void SplashScenceLoading(string name)
    {
        SceneManager.LoadScene(name);
    }
}
