/*
 * Reads the nine PlayerPrefs item flags at startup and shows how many were found. When all nine
 * are found and the "perfect" flag is set, it enters a final state: it hides the enemy manager,
 * changes the music after a delay and, through Update, keeps objectmanager in final mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemProgressHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("item" + i) == 1)
            {
                counter++;
            }
        }
        Debug.Log(counter + "  items were found");
        // A partial count shows found/9. All nine found without the "perfect" flag shows only a
        // search prompt.
        if (counter != 9)
        txt.text = "已发现物品 " + counter + "/9";
        else if (PlayerPrefs.GetInt("perfect") == 1)
        {
            set = true;
            txt.text = "道别";
            GameObject.Find("enemymanager").SetActive(false);
            
            // setmusic runs once, seven seconds after Start.
            Invoke("setmusic", 7f);
        }
            
        else
            txt.text = "寻找";

        settrigger();
    }

    public int counter;
    public Text txt;
    public AudioSource audios;
    public AudioClip clips;
    void Update()
    {
        // Polled every frame so the flag is already set when objectmanager's initial call runs one
        // second after its start.
        if (GameObject.Find("objectmanager") != null && set)
        {
            GameObject.Find("objectmanager").GetComponent<objectmanager>().isfinal = true;
        }
    }
    void setmusic()
    {

        audios.GetComponent<AudioSource>().clip = clips;
        audios.GetComponent<AudioSource>().Play();
        audios.GetComponent<AudioSource>().volume = 0.178f;
    }

    public bool set;

    public void settrigger()
    {
        GetComponent<Animator>().SetTrigger("trigger");
    }
}
