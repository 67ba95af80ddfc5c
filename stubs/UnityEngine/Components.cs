// Stand-in for the Unity engine: plain-state components (no physics, rendering, sound or animation).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];

        // Unity gives each renderer its own copy; here the first material, made when there is none.
        public Material material
        {
            get
            {
                if (sharedMaterials.Length == 0)
                {
                    sharedMaterials = new Material[] { new Material() };
                }
                return sharedMaterials[0];
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Projector : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }
}
