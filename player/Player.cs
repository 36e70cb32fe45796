// The engine player's part, in place of Unity's: loads the scenes by number, runs their frames
// (Start, Update, LateUpdate) and reads the user's typed commands, one a line.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player
{
    /// <summary>
    /// One frame lasts 1/30 s, so "wait 1" runs Math.Round(1 / (1/30f)) = 30 frames, and "wait
    /// 0.01" rounds 0.3 down to no frame at all.
    /// </summary>
    const float frameTime = 1f / 30;

    List<GameObject> objects;
    /// <summary>
    /// The behaviours that have had Start in the current scene; Load clears the set so that a new
    /// scene's behaviours start again.
    /// </summary>
    HashSet<Behaviour> started = new HashSet<Behaviour>();

    static void Main()
    {
        Player player = new Player();
        player.Load(0);
        // One frame runs before the first command, so every script has had Start and one Update
        // when input begins.
        player.Frame();
        string line;
        // The loop ends at the end of input, or once a script has called Application.Quit.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                player.Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (TargetInvocationException e)
            {
                // Only exceptions thrown inside a script method called by reflection are caught;
                // the message of the script's own exception is printed and the next line is read.
                Console.WriteLine("error: " + e.InnerException.Message);
            }
        }
        if (Application.quitting)
        {
            Console.WriteLine("quit");
        }
    }

    void Load(int scene)
    {
        objects = Scenes.Build(scene);
        started.Clear();
        // -1 means that no load is pending; resetting it stops Frame from loading the same scene
        // again on every frame.
        SceneManager.sceneToLoad = -1;
        Application.loadedLevel = scene;
        Console.WriteLine("scene " + scene);
    }

    // The enabled behaviours of the objects active in the hierarchy.
    List<Behaviour> Running()
    {
        // The list is rebuilt on each call and copied by ToList, so a behaviour enabled during
        // Start is seen by the Update pass of the same frame, and a component added while the list
        // is walked does not disturb the walk.
        return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
    }

    static void Call(Behaviour behaviour, string method)
    {
        MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null)
        {
            m.Invoke(behaviour, null);
        }
    }

    void Frame()
    {
        Time.unscaledDeltaTime = frameTime;
        Time.deltaTime = frameTime * Time.timeScale;
        // started.Add is true only the first time, so Start runs once for each behaviour in each
        // scene.
        foreach (Behaviour b in Running().Where(started.Add))
        {
            Call(b, "Start");
        }
        // A behaviour that became running after the Start pass, such as one enabled by another's
        // Start, is not in started yet, so it skips Update and LateUpdate until the next frame
        // gives it Start.
        foreach (Behaviour b in Running().Where(started.Contains))
        {
            Call(b, "Update");
        }
        foreach (Behaviour b in Running().Where(started.Contains))
        {
            Call(b, "LateUpdate");
        }
        // A key counts as pressed for one frame only: GetKeyDown sees it during this frame and
        // then it is cleared.
        Input.keyDown = KeyCode.None;
        // A requested load runs after all LateUpdates, and the new scene's scripts first get Start
        // in the next frame.
        if (SceneManager.sceneToLoad >= 0)
        {
            Load(SceneManager.sceneToLoad);
        }
    }

    void Command(string[] words)
    {
        string verb = words.Length > 0 ? words[0] : "";
        float number = 0;
        // Only a line of exactly two words can carry a number; the invariant culture reads "0.5"
        // with a dot whatever the machine's locale.
        bool isNumber = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (verb == "tap" && words.Length == 2)
        {
            Tap(words[1]);
        }
        else if (verb == "key" && words.Length == 2 && words[1] == "escape")
        {
            Input.keyDown = KeyCode.Escape;
            Frame();
        }
        else if (verb == "slide" && isNumber)
        {
            Slide(number);
        }
        else if (verb == "wait" && isNumber)
        {
            // The count is checked again on each step, so a script that quits stops the remaining
            // frames.
            for (int i = 0; i < Math.Round(number / frameTime) && !Application.quitting; i++)
            {
                Frame();
            }
        }
        else if ((verb == "enter" || verb == "exit" || verb == "hit") && words.Length == 3)
        {
            Touch(verb, words[1], words[2]);
        }
        else if (verb == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine("usage: tap NAME | key escape | slide VALUE | wait SECONDS | enter|exit|hit OBJECT OTHER | show");
        }
    }

    // Runs the button's handler: a public method of a game script.
    void Tap(string handler)
    {
        // Picks the first running behaviour that has a public method with no parameters named by
        // the handler and declared in the same assembly as General, so a method of the engine's
        // classes, such as AudioSource.Play, is never matched.
        Behaviour button = Running().FirstOrDefault(b => b.GetType().GetMethod(handler, Type.EmptyTypes)?.DeclaringType.Assembly == typeof(General).Assembly);
        if (button == null)
        {
            Console.WriteLine("no button " + handler);
            return;
        }
        Call(button, handler);
        Frame();
    }

    void Slide(float value)
    {
        // Only the first running slider is set; each command drives a single frame.
        UISlider slider = Running().OfType<UISlider>().FirstOrDefault();
        if (slider == null)
        {
            Console.WriteLine("no slider");
            return;
        }
        slider.value = value;
        Frame();
    }

    // The physics' part: OTHER enters or leaves the trigger, or hits the object.
    void Touch(string verb, string objectName, string otherName)
    {
        GameObject target = Find(objectName);
        GameObject other = Find(otherName);
        if (target == null || other == null)
        {
            Console.WriteLine("no object " + (target == null ? objectName : otherName));
            return;
        }
        if (verb == "hit")
        {
            target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
        }
        else
        {
            // The other object gets a Collider if it has none, and that component stays on it
            // afterwards.
            target.SendMessage(verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
        }
        Frame();
    }

    GameObject Find(string name)
    {
        // An inactive object is never found; of two objects with the same name, the first in the
        // scene list wins.
        return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    void Show()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} timeScale {1} volume {2:0.##} quality {3}", Application.loadedLevel, Time.timeScale, AudioListener.volume, QualitySettings.level));
        foreach (GameObject o in objects.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine(o.name + string.Concat(o.components.Select(Describe)));
        }
    }

    // A component's public fields and properties of plain types, read from the object.
    static string Describe(Component c)
    {
        string text = " | " + c.GetType().Name;
        foreach (MemberInfo m in c.GetType().GetMembers())
        {
            // GetMembers returns public members, inherited ones included; skipping those declared
            // on Object and Component leaves out name, gameObject and transform, while Behaviour's
            // enabled is still shown.
            if (m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(Component))
            {
                continue;
            }
            if (m is FieldInfo f)
            {
                text += Plain(m.Name, f.FieldType, f.GetValue(c));
            }
            else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0)
            {
                text += Plain(m.Name, p.PropertyType, p.GetValue(c));
            }
        }
        return text;
    }

    static string Plain(string name, Type type, object value)
    {
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // A reference to an engine object is shown by its name, for example "target=Car",
            // rather than by its fields.
            return " " + name + "=" + (value == null ? "null" : ((UnityEngine.Object)value).name);
        }
        if (type.IsPrimitive || type == typeof(string) || type == typeof(Vector3))
        {
            // The 0.## format rounds floats, so 0.333 shows as 0.33; a Vector3 prints through its
            // own ToString, and any other type, enums and lists included, is left out.
            return string.Format(CultureInfo.InvariantCulture, " {0}={1:0.##}", name, value);
        }
        return "";
    }
}
