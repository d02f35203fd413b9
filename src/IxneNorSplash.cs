using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash scene controller. Timer jumps to the "Main" scene.
/// </summary>
public class IxneNorSplash : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void Timer()
    {
        Callback_To_Mall();
    }

    // Update is called once per frame
    void Update()
    {
    }

    // JUMP
    public void Callback_To_Mall()
    {
        // Single mode unloads the splash scene.
        SceneManager.LoadScene("Main", LoadSceneMode.Single);
    }
}
