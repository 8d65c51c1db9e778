using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the raven from CnControls axes. Health is the light's range and drains constantly.
/// </summary>
public class playercontrol : MonoBehaviour {
    [Header("[Basics]")]
    public float walkingspeed; //the walking speed of the raven
    public float runingspeed; //the runing speed of the raven
    public float maxhealth; //the maximum range of the light, the health of the raven
    public GameObject light; //the light which the raven carry
    public GameObject footsteps; //for playing footstep sounds
    public GameObject bloodhud; //for displaying HP on the screen
    public GameObject joystick;
    /// <summary>
    /// This field hides the inherited Behaviour.enabled. Setting it only gates movement here and
    /// does not stop the component updating.
    /// </summary>
    public bool enabled; //True - player is allowed to play with the game

    public GameObject endingmask; //the foreground of ending

    [Header("[Testing]")]
    public float currenthealth; //the health of the raven(range of the light)

    private Vector2 mousePosition; //the mouse position in the scene

    private Animator anim; //the animator of the raven



    float x;
    float y;



    public AudioSource heart; // the heart sound when the raven has little HP
    public GameObject manager;

    float ratio;
	// Use this for initialization
	void Start () {

        enabled = true;

        currenthealth = maxhealth; //Initialize the light

        //initializing 
        anim = GetComponent<Animator>();
        anim.SetFloat("health", currenthealth);

        Invoke("set", 6f);
         // One point of health changes the light range by 0.1.
         ratio = 0.1f;
    }
    void set()
    {
        manager.SetActive(true);
    }

    void FixedUpdate ()
    {
        // Base drain of 1 per second applies every physics step on top of the movement drain
        // below. Walking costs 2 per second in total, running 3.
        decreaseHealth(1f*Time.deltaTime);

        Vector2 move = new Vector2(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));

        if (move.magnitude != 0 &&enabled == true) //move!
        {
            anim.SetBool("iswalking", true);
            footsteps.SetActive(true);

            // A full stick runs only while health is above 40; otherwise it walks.
            if (move.magnitude > 0.9) //run!
            {
                if(currenthealth > 40f)
                {
                    // Normalised so speed does not depend on how far the stick is pushed.
                    move = move.normalized;
                    Vector2 curPos = transform.position;
                    curPos.x += move.x * runingspeed * Time.deltaTime;
                    curPos.y += move.y * runingspeed * Time.deltaTime;
                    transform.position = curPos;

                    //animate the raven
                    anim.SetBool("isrunning", true);
                    anim.SetFloat("directionx", move.x);
                    anim.SetFloat("directiony", move.y);
                    footsteps.GetComponent<Animator>().SetBool("isrunning", true);
                    decreaseHealth(2 * Time.deltaTime);
                }
                else //not enough stamina to run
                {
                    move = move.normalized;
                    Vector2 curPos = transform.position;
                    curPos.x += move.x * walkingspeed * Time.deltaTime;
                    curPos.y += move.y * walkingspeed * Time.deltaTime;
                    transform.position = curPos;
                    decreaseHealth(1 * Time.deltaTime);
                    //animate the raven
                    anim.SetBool("isrunning", false);
                    anim.SetFloat("directionx", move.x);
                    anim.SetFloat("directiony", move.y);
                    footsteps.GetComponent<Animator>().SetBool("isrunning", false);
                }
            }
            else //walk!
            {
                move = move.normalized;
                Vector2 curPos = transform.position;
                curPos.x += move.x * walkingspeed * Time.deltaTime;
                curPos.y += move.y * walkingspeed * Time.deltaTime;
                transform.position = curPos;
                decreaseHealth(1 * Time.deltaTime);
                //animate the raven
                anim.SetBool("isrunning", false);
                anim.SetFloat("directionx", move.x);
                anim.SetFloat("directiony", move.y);
                footsteps.GetComponent<Animator>().SetBool("isrunning", false);
            }
        }
        else //stand still
        {
            anim.SetBool("iswalking", false);
            footsteps.SetActive(false);
        }



    }

    public void lightsOn() //open the light
    {
        light.SetActive(true);
    }

    public void lightsOff() //close the light
    {
        light.SetActive(false);
    }

    public void decreaseHealth(float value) //decrease health (range of light)
    {
        currenthealth = currenthealth - value;

        anim.SetFloat("health", currenthealth);
        // Blood overlay alpha is 1 - health/100: health 100 gives 0, health 25 gives 0.75.
        SetTransparency(1-(currenthealth / 100f));
        bloodhud.GetComponent<Animator>().SetFloat("HP", currenthealth);
        // Losing 3 health shrinks the range by 0.3, and the range never goes below 50.
        light.GetComponent<Light>().range -= value * ratio;
        if(light.GetComponent<Light>().range < 50)
        {
            light.GetComponent<Light>().range = 50;
        }
            

        // The heartbeat starts below 40 health; increaseHealth stops it above 40.
        if (currenthealth < 40)
        {
            if (!heart.isPlaying)
            {
                heart.Play();
            }
               
        }

        // Below zero, movement stops and the ending mask appears two seconds later.
        if(currenthealth < 0)
        {
            enabled = false;
            Invoke("die",2f);
        }
    }

    public void increaseHealth(float value) //increase health (range of light)
    {
        currenthealth = currenthealth + value;
        if (currenthealth > maxhealth)
        {
            currenthealth = maxhealth;
        }

        anim.SetFloat("health", currenthealth);
        SetTransparency(1 - (currenthealth / 100f));
        // Gaining 100 health widens the range by 10, capped at 60.
        light.GetComponent<Light>().range += value * ratio;
        if (light.GetComponent<Light>().range > 60)
        {
            light.GetComponent<Light>().range = 60;
        }

        if (currenthealth > 40)
        {
            heart.Stop();
        }

        bloodhud.GetComponent<Animator>().SetFloat("HP", currenthealth);
    }

    void die()
    {
        this.endingmask.SetActive(true);
    }


    public void SetTransparency(float transparency)

    {

        Color c = bloodhud.GetComponent<UnityEngine.UI.Image>().color;
        c.a = transparency;
        bloodhud.GetComponent<UnityEngine.UI.Image>().color = c;

    }
}
