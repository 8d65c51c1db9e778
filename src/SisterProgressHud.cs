/*
 * Shows item progress on a HUD that ItemTrigger refreshes after each pickup. Start records the
 * stored count, and settrigger recounts the flags, labels a rise as new and fires the animator
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class SisterProgressHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("item" + i) == 1)
            {
                counter++;
            }
        }
	}

    public int counter;
    public Text txt;


    public int CurrentItems;
    public void settrigger()
    {
        

        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("item" + i) == 1)
            {
                CurrentItems++;
            }
        }
        if (CurrentItems == counter)
        {
            txt.text = "已发现物品 " + counter + "/9";

        }
            
        else
        {
            txt.text = "新物品 " + (CurrentItems) + "/9";
            counter = CurrentItems;
        }



        if (CurrentItems == 9)
        {
            txt.text = "寻找妹妹";
        }

        // Cleared so the next recount starts from zero, while counter keeps the last shown total.
        CurrentItems = 0;
        GetComponent<Animator>().SetTrigger("trigger");
    }
}
