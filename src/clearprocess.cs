/*
 * On start, clears all nine item flags and the perfect flag, resetting progress.
 */
using UnityEngine;

public class clearprocess : MonoBehaviour {

	// Use this for initialization
	void Start () {
        for (int i = 0; i < 9; i++)
        {
            PlayerPrefs.SetInt("item" + i, 0);
        }
        PlayerPrefs.SetInt("perfect", 0);
	}

    
}
