// Builds in code the scenes that the game's scripts load by number, in place of Unity's scene files:
// each object is named after the field that holds it, so what the player prints reads against the code.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    static List<GameObject> objects;
    static Dictionary<string, GameObject> named;

    public static List<GameObject> Build(int scene)
    {
        objects = new List<GameObject>();
        named = new Dictionary<string, GameObject>();
        if (scene == 0)
        {
            MainMenu menu = Script<MainMenu>("MainMenu", null);
            menu.mainMenu.value = 1;
            menu.soundSlider.value = 1;
        }
        else if (scene == 1)
        {
            Script<LoadingScreen>("LoadingScreen", null);
        }
        else if (scene == 2)
        {
            Game();
        }
        else
        {
            Credits credits = Script<Credits>("Credits", null);
            credits.gameObject.AddComponent<AudioSource>();
            TweenAlpha roll = Make("creditsRoll", null).AddComponent<TweenAlpha>();
            roll.duration = 20;
            roll.onFinished = credits.OnTweenFinished;
            roll.PlayForward();
        }
        return objects;
    }

    static void Game()
    {
        General general = Script<General>("General", null);
        general.mainPanel.value = 1;
        general.levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            general.levels[i] = Make("level" + (i + 1), null);
            general.levels[i].SetActive(false);
        }
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject o = new GameObject(name);
        if (parent)
        {
            o.transform.parent = parent.transform;
        }
        objects.Add(o);
        return o;
    }

    // The object of that name already built, else a new one.
    static GameObject Named(string name, GameObject parent)
    {
        if (!named.ContainsKey(name))
        {
            named[name] = Make(name, parent);
        }
        return named[name];
    }

    // Adds the script to the object of that name, and gives each of its object fields the object named after it.
    static T Script<T>(string name, GameObject parent) where T : MonoBehaviour
    {
        T script = Named(name, parent).AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(script, Named(f.Name, parent));
            }
            else if (f.FieldType.IsSubclassOf(typeof(Component)))
            {
                GameObject o = Named(f.Name, parent);
                f.SetValue(script, o.components.FirstOrDefault(f.FieldType.IsInstanceOfType) ?? o.AddComponent(f.FieldType));
            }
        }
        return script;
    }
}
