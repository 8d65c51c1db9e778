using UnityEngine;

public class perspective : MonoBehaviour {
    private Vector3 pos;

	// Update is called once per frame
	void Update () {
        pos = this.transform.position;
        // Lower objects get a smaller z and draw in front; y = 200 gives z = 2.
        pos.z = 0.01f * pos.y;
        this.transform.position = pos;
	}
}
