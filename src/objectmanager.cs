/*
 * Controls which items appear in the scene. Start hides ten slots, and one second later initial
 * either picks four distinct random slots to reveal in order or, when isfinal is set, reveals
 * slots from index 0. Each nextItem call, made by ItemTrigger on a pickup, shows the next one, and
 * after the four picks it shows slot 9, the final zone.
 */
using UnityEngine;

public class objectmanager : MonoBehaviour {
    /// <summary>
    /// Needs at least ten entries, since Start and nextItem index up to 9.
    /// </summary>
    public GameObject[] items;

	// Use this for initialization
	void Start () {
	    for (int i=0;i<10; i++)
        {
            items[i].SetActive(false);
        }
        Invoke("initial", 1f);
	}
	
    int length;
    int count;

    int random;

    public bool isfinal;


    int[] picked = new int[4];

    void initial()
    {
        if (isfinal == false)
        {
            for (int i = 0; i < picked.Length; i++)
            {
                picked[i] = -1;
            }
            for (int i = 0; i < picked.Length; i++)
            {
                picked[i] = generateRandom();
                // A repeat rerolls the same slot by stepping i back. The -1 prefill keeps unfilled
                // slots from matching a real roll.
                if (!norepeat(i))
                {
                    i--;
                }
            }
            for (int i = 0; i < picked.Length; i++)
            {
                Debug.Log(picked[i]);
            }
            length = items.Length;
            count = 0;

            // For example, picked = {3,7,0,5} reveals item 3 now, then 7, 0 and 5, then the final zone.
            items[picked[count]].SetActive(true);
            count++;
        }
        else
        {
            count = 0;
            items[count].SetActive(true);
            count++;
        }
    }

    int generateRandom()
    {
        return (int)Random.Range(0f, 9f);
    }


    bool norepeat(int index)
    {
        for (int i=0;i<picked.Length; i++)
        {
            if (index != i )
            {
                if (picked[index] == picked[i])
                {
                    return false;
                }
            }
        }
        return true;
    }
    public void nextItem()
    {
        if (!isfinal)
        {
            if (count == picked.Length)
            {
                items[9].SetActive(true);
            }
            else
            {
                items[picked[count]].SetActive(true);
                count++;
            }
        }
        else
        {
            



            items[count].SetActive(true);
            // In final mode count stops at 9, so later calls keep showing slot 9.
            if (count < 9)
            {
                count++;
            }
        }
    }
}
