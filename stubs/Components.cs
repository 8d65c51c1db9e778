// Stand-in for the Unity engine (UnityEngine): the components that src/ uses, with only the
// members it calls, plus Animator.parameters and Collider2D.radius for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>(); // the host reads them back

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Light : Component
    {
        public float range;
    }

    // A fixed orthographic view, 10 units high and 16 wide, centred on the camera's position.
    public class Camera : Component
    {
        static readonly Vector3 size = new Vector3(16, 10, 1);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / size.x + 0.5f, d.y / size.y + 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * size.x, (position.y - 0.5f) * size.y, position.z);
        }
    }

    // A circle of radius set by the scene.
    public class Collider2D : Component
    {
        public float radius;
    }
}
