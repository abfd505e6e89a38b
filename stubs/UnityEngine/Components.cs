// Stand-in for the Unity engine (UnityEngine): the built-in components, assets and Resources.
// There is no physics world, renderer or sound device: components hold what the scripts set.
using System;
using System.IO;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Behaviour
    {
        public string Playing;
        public bool Play(string clip) { Playing = clip; return true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public int PlayCount;
        public void Play() { isPlaying = true; PlayCount++; }
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        // The rect on the screen: the viewport position plus the pixel inset, y from the bottom.
        public bool HitTest(Vector3 screenPosition)
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height)
                .Contains(new Vector2(screenPosition.x, screenPosition.y));
        }
    }

    public class GUIText : GUIElement { }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.4f, mass = 1;
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
        /// <summary>
        /// Always returns false and an empty hit in this stub, whereas Unity returns true while the
        /// wheel touches the ground.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit) { hit = default; return false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minEmission, maxEmission;
        public Vector3 localVelocity;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public Vector3 destination;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // There is no physics world here: a ray hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default;
            return false;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Reads the files from the Assets/Resources folder beside the program instead of from
        /// built assets, and only PNG and WAV files are found.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string png = Path.Combine(Root, path + ".png"), wav = Path.Combine(Root, path + ".wav");
            if (File.Exists(png) && type.IsAssignableFrom(typeof(Texture2D)))
            {
                var b = File.ReadAllBytes(png);
                return new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) { name = path };
            }
            if (File.Exists(wav) && type.IsAssignableFrom(typeof(AudioClip)))
                return new AudioClip { name = path };
            return null;
        }

        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
    }
}
