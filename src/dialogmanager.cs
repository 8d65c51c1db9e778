using UnityEngine;

/// <summary>
/// Shows and hides the dialog window of each item. Index 0 to 8 are the items, 9 the final zone.
/// </summary>
public class dialogmanager : MonoBehaviour {
    public GameObject[] dialogs; //one dialog window for each index

    public void dialogOn(int index) //show the dialog
    {
        dialogs[index].SetActive(true);
    }

    public void dialogOff(int index) //hide the dialog
    {
        dialogs[index].SetActive(false);
    }
}
