// Stand-in for the Unity engine's value types and the components that the scripts only set or
// read. Nothing here renders, plays sound or simulates physics.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Returns whatever FindObjectOfType&lt;Camera&gt; gives and does not check the MainCamera tag,
    /// unlike Unity, where Camera.main is the first enabled camera tagged MainCamera.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 one
        {
            get { return new Vector2(1, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text = "";

        public override string ToString()
        {
            return text;
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying;

        /// <summary>
        /// Nothing is heard. isPlaying is a public field here, set only by Play and Stop, whereas
        /// in Unity it is a read-only property that reports playback.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// The body is empty, so unlike Unity nothing plays and isPlaying is left as it was.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    // No simulation: a body moves only when code moves it. Torque only turns angularVelocity.
    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float angularDrag = 0.05f;
        public float angularVelocity;
        public Vector2 centerOfMass;
        public Vector2 velocity;

        /// <summary>
        /// The mode argument is ignored, so Impulse is scaled by deltaTime just as Force is. The
        /// torque is divided by mass, where Unity divides by the body's rotational inertia.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += torque / mass * Time.deltaTime;
        }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public struct JointSuspension2D
    {
        public float dampingRatio;
        public float frequency;
    }

    public class WheelJoint2D : Behaviour
    {
        public JointMotor2D motor;
        public JointSuspension2D suspension;
        public bool useMotor;
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        // The other object's collider.
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool emitting;

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        // A view of its system, as in Unity: setting enabled on a copy changes the system.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }
}
