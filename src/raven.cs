using UnityEngine;

public class raven : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider carrying playercontrol makes the raven play its sound and fly.
        if (collision.gameObject.GetComponent<playercontrol>())
        {
            GetComponent<AudioSource>().Play();
            Animator anim = GetComponent<Animator>();

            anim.SetTrigger("Fly");

        }
    }
}
