// Stand-in for the Unity engine: only the members that the game's scripts and the player call.
// Nothing is drawn and no physics is simulated; the player (player/) runs the frames and loads the scenes.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference is false here, whereas Unity also treats a destroyed object as
        /// false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Calls the method on every script of the object, as Unity sends its messages by name.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
            {
                var method = c.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                // With no matching method, nothing happens here, whereas Unity by default logs an
                // error that the message had no receiver.
                if (method != null)
                {
                    method.Invoke(c, new[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent does not move its children here, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localEulerAngles;
        public Transform parent;

        public void Rotate(float x, float y, float z)
        {
            // Adds the angles straight to the stored values with no wrapping, so they can pass
            // 360, whereas Unity turns a quaternion and reports angles from 0 to 360.
            localEulerAngles = localEulerAngles + new Vector3(x, y, z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    // Plain values: no wheel physics is simulated.
    public class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true from then on, whereas in Unity it turns false when the clip
            // ends.
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animation : Behaviour
    {
        public List<string> clips = new List<string>();
        public string playing;

        public bool Play(string animation)
        {
            if (!clips.Contains(animation))
            {
                return false;
            }
            playing = animation;
            return true;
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

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }

        public static float Floor(float f)
        {
            return MathF.Floor(f);
        }
    }

    // The player sets the frame times: deltaTime is the frame's time times timeScale.
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }
        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : 0;
        }
        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool quitting;

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
        public static void Quit()
        {
            quitting = true;
        }
        // Prints the address instead of opening it.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class QualitySettings
    {
        public static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // A load is only recorded; the player carries it out at the end of the frame.
    public static class SceneManager
    {
        public static int sceneToLoad = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            sceneToLoad = sceneBuildIndex;
        }
    }
}
