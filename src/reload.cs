/*
 * Restarts the current scene when this object is clicked, setting the time scale back to 1 first
 * so a paused game runs again. Start shows reloadUI if it is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class reload : MonoBehaviour, IPointerClickHandler {
    public GameObject reloadUI;
    // Use this for initialization
    void Start () {

        
        if(reloadUI != null)
        {
            reloadUI.SetActive(true);
        }
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
}
