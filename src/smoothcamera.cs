using UnityEngine;

public class smoothcamera : MonoBehaviour {
    public Transform target;
    public float dampTime = 0.15f;

    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Follows target smoothly. velocity must persist between calls for SmoothDamp to ease
    /// correctly.
    /// </summary>
    void FixedUpdate()
    {
        if (target)
        {
            // calculate point target is at in 0-1  range on camera's display
            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);

            // calculate difference between target position and middle of camera display
            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));

            // destination, current position plus target position minus viewport middle
            Vector3 destination = transform.position + delta;

            // update camera position
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
