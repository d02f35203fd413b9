using UnityEngine;

/// <summary>
/// Scene stub with no behaviour.
/// </summary>
public class Main : MonoBehaviour {
 
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    // for Debug
    public static void createPlayer()
    {
    }
}
