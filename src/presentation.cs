using UnityEngine;

/// <summary>
/// Keyboard shortcuts: R restarts the scene, Space pauses, and T shows the ending directly.
/// </summary>
public class presentation : MonoBehaviour {
    public GameObject ending;
    public GameObject JoyObject;
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.R)) //restart the match
        {
            Time.timeScale = 1; // a restart while paused runs again
            Application.LoadLevel(Application.loadedLevel);
        }

        if (Input.GetKeyDown(KeyCode.Space)) //pause / play the match
        {
            // At timeScale 0, FixedUpdate stops, which freezes both movement and health drain.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }

        }

        if (Input.GetKeyDown(KeyCode.T)) //show the ending
        {
            // Shows the ending without checking items or health.
            ending.SetActive(true);
            JoyObject.SetActive(false);

        }
    }
}
