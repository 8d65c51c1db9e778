/*
 * Reacts when the player touches an item or the final zone. Each entry shows the dialog for index.
 * The first touch of an ordinary item stores its PlayerPrefs flag, has objectmanager reveal the
 * next item, swaps the sound objects and refreshes the sister HUD. The final zone heals the
 * player, counts the stored flags and picks an ending: ending2 if all nine are found on a run
 * already marked perfect, otherwise the normal ending. Leaving the trigger hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTrigger : MonoBehaviour {
    /// <summary>
    /// The value 9 is not in the list below; it marks the final zone instead of an item.
    /// </summary>
    public int index;
    /*
     * 
     * 0 - food
     * 1 - wings
     * 2 - tail feather
     * 3 - feather
     * 4 - pink feather
     * 5 - eyelids
     * 6 - yawn
     * 7 - toy
     * 8 - eyes
     * 
     * */
    public GameObject dialog; //dialog window
    public GameObject sounddetector;
    public GameObject objectmanager;
    /// <summary>
    /// Limits the one-time work, so entering again only reopens the dialog.
    /// </summary>
    private bool called;
    public GameObject sound_find;
    public GameObject blood;
    public GameObject ending;
    public GameObject ending2;
    public GameObject enemy;
    public GameObject JoyObject;
    private int counter;
    void Update()
    {
        // Each frame queues another volumeup one second ahead, so the detector volume keeps being
        // set back to 1.
        Invoke("volumeup", 1f);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") //player reached the item
        {
            //activate the dialog

            dialog.GetComponent<dialogmanager>().dialogOn(index);
            if (!called)
            {
                if (index != 9)
                {
                    objectmanager.GetComponent<objectmanager>().nextItem();
                    sounddetector.SetActive(false);
                    sound_find.SetActive(true);
                    called = true;
                    PlayerPrefs.SetInt("item" + index, 1);
                    
                    GameObject.Find("egg_2").GetComponent<SisterProgressHud>().settrigger(); 
                }
                else //reached the final zone, show the ending
                {
                    called = true;
                    
                    other.gameObject.GetComponent<playercontrol>().increaseHealth(100f);
                    for (int i = 0; i < 9; i++)
                    {
                        if (PlayerPrefs.GetInt("item" + i) == 1)
                        {
                            counter++;
                        }
                    }
                    
                    // For example, flags 0–7 set and 8 missing give counter 8, so the normal
                    // ending shows and perfect stays unset.
                    if (counter == 9)
                    {
                        if (PlayerPrefs.GetInt("perfect") == 1)
                        {
                            ending2.SetActive(true);
                            blood.SetActive(false);
                            JoyObject.SetActive(false);
                            enemy.SetActive(false);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("perfect", 1);

                            ending.SetActive(true);
                            blood.SetActive(false);
                            JoyObject.SetActive(false);
                            enemy.SetActive(false);
                        }
                    }
                    else
                    {
                        ending.SetActive(true);
                        blood.SetActive(false);
                        JoyObject.SetActive(false);
                        enemy.SetActive(false);
                    }
                }
            }
        }
    }



    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") //player left the item
        {
            dialog.GetComponent<dialogmanager>().dialogOff(index);
        }
    }

    void volumeup()
    {
        sounddetector.GetComponent<AudioSource>().volume = 1f;
    }
}
