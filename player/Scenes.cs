// Builds in code the scenes that the game's scripts load by number, in place of Unity's scene files:
// each object is named after the field that holds it, so what the player prints reads against the code.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every object comes from Make. Named keeps one object per name, so script fields with the same
/// name, or names joined in sameObject, meet on one object. Build must run first, because it sets
/// up both maps that the helpers read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every object made since the last Build, in order of creation. Build returns this list, so
    /// the first script's object comes first, which for scene 2 is General.
    /// </summary>
    static List<GameObject> objects;
    /// <summary>
    /// Name-to-object map that Named reads. Build clears it, each Level replaces it so every level
    /// gets its own objects under the same names, and Car swaps it out briefly.
    /// </summary>
    static Dictionary<string, GameObject> named;
    /// <summary>
    /// Field names that resolve to another name before lookup, so a vCamera field and a
    /// vehicleCamera field get the same object. A name with no entry stands for itself.
    /// </summary>
    static Dictionary<string, string> sameObject = new Dictionary<string, string>
    {
        { "vCamera", "vehicleCamera" },
        { "vehicleControlsPanel", "vehicleControls" },
        { "machineControlsPanel", "machineControls" },
        { "liftControlsPanel", "machineControls" },
        { "liftControls", "machineControls" },
        { "parkingControls", "machineControls" },
        { "machineCameraContainer", "machineCamera" },
        { "liftCamera", "machineCamera" }
    };

    public static List<GameObject> Build(int scene)
    {
        objects = new List<GameObject>();
        named = new Dictionary<string, GameObject>();
        // Scene numbers are 0 for the menu, 1 for the loading screen and 2 for the game. Any other
        // number, negatives included, builds the credits.
        if (scene == 0)
        {
            MainMenu menu = Script<MainMenu>("MainMenu", null);
            // Both start at 1 here; otherwise they would keep their default of 0.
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
            // creditsRoll is made with Make rather than Named, so no script field can reach it by
            // name. Its value climbs by unscaled deltaTime/20 each frame, so it reaches 1 and
            // calls OnTweenFinished after about 20 seconds.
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
        // Ten levels, passed to Level as numbers 1 to 10. Each starts inactive and is a full copy
        // of one template.
        general.levels = new GameObject[10];
        for (int i = 0; i < general.levels.Length; i++)
        {
            general.levels[i] = Make("level" + (i + 1), null);
            general.levels[i].SetActive(false);
            Level(general.levels[i], i + 1);
        }
    }

    // The one template that every level is built from, in place of the levels' own layouts.
    static void Level(GameObject level, int number)
    {
        // A fresh map makes this level's names resolve inside this level. Without it, level2's
        // scripts would be wired to level1's objects.
        named = new Dictionary<string, GameObject>();
        LevelsManager manager = Script<LevelsManager>("LevelsManager", level);
        manager.levelTimer = 180;
        // True for even levels only: 2, 4, 6, 8 and 10.
        manager.parking = number % 2 == 0;
        manager.instructions = new[] { "Park the first car in its spot", "Park the second car in its spot" };
        manager.vehicleControls.gameObject.AddComponent<VehicleButtons>();
        manager.vehicleCamera.SetActive(false);
        manager.machineCamera.SetActive(false);
        // Named rather than Make, so any script field called carsFolder gets this same folder.
        GameObject carsFolder = Named("carsFolder", level);
        // The cars sit at x 0 and x 5. With VehicleCamera's height of 3 and distance of 6, a
        // camera following car2 settles at (5, 3, -6).
        manager.levelCars = new[] { Car("car1", carsFolder, 0), Car("car2", carsFolder, 5) };
        manager.parkingColliders = new[] { Script<LevelCollider>("parkingCollider1", level).gameObject, Script<LevelCollider>("parkingCollider2", level).gameObject };
        manager.parkingColliders[0].SetActive(false);
        manager.parkingColliders[1].SetActive(false);

        LiftControls lift = Script<LiftControls>("LiftControls", level);
        // Parenting the rod to the lift makes anything held on the rod move with the lift.
        lift.liftRod.transform.parent = lift.lift.transform;
        lift.liftRod.AddComponent<Animation>().clips.AddRange(new[] { "MainLiftPark", "MainLiftRecieve" });
        lift.liftHeights = new Transform[6];
        for (int h = 0; h < lift.liftHeights.Length; h++)
        {
            lift.liftHeights[h] = Make("liftHeight" + h, level).transform;
            // Heights step down by 3: index 0 is at y 0 and index 5 at y -15.
            lift.liftHeights[h].position = new Vector3(0, -3 * h, 0);
        }
        // Ten turn angles 36 degrees apart: 0, 36, up to 324.
        lift.rotations = Enumerable.Range(0, 10).Select(r => r * 36f).ToArray();
        lift.cameras = new Camera[4];
        for (int c = 0; c < lift.cameras.Length; c++)
        {
            // machineCameraContainer resolves to machineCamera through sameObject, so the four
            // cameras hang under that object and go inactive with it.
            lift.cameras[c] = Make("liftCamera" + c, lift.machineCameraContainer).AddComponent<Camera>();
            // Only camera 0 starts active.
            lift.cameras[c].gameObject.SetActive(c == 0);
        }

        Script<LiftBaseCollider>("liftBase", level).enterMachineButton.enabled = false;
        Script<LiftColliderScript>("liftCollider", level);
        Script<LiftControlsActive>("liftControlsActive", level);
        Script<NullParentCollider>("nullParentCollider", level).gameObject.SetActive(false);
        Script<ParkingSpotCollider>("parkingSpot", level);
        MachineOnOffScript machine = Script<MachineOnOffScript>("machineOnOff", level);
        GameObject walker = Make("player", level);
        walker.tag = "Player";
        // Parenting the camera to the player makes it move with the player.
        machine.tpcCamera.transform.parent = walker.transform;
    }

    // A car with its wheels, wheel colliders and tyres; its controller is off until its turn.
    static GameObject Car(string name, GameObject carsFolder, float x)
    {
        // The level's map is held here while the car's own fields resolve in a map holding only
        // the car. Without the swap, car2 would be wired to car1's field objects, since the field
        // names are the same.
        Dictionary<string, GameObject> levelObjects = named;
        GameObject o = Make(name, carsFolder);
        named = new Dictionary<string, GameObject> { { name, o } };
        // Named finds the car under its own name, so the script goes on o and its field objects
        // are created as children of o.
        CarController car = Script<CarController>(name, o);
        // Restoring the map leaves the car out of the level's names; other code reaches it through
        // levelCars.
        named = levelObjects;
        car.enabled = false;
        o.tag = "Vehicle";
        car.transform.position = new Vector3(x, 0, 0);
        // The tyres child, for example car1Tyres, carries its own tag apart from the car.
        Make(name + "Tyres", o).tag = "VehicleTyres";
        return o;
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject o = new GameObject(name);
        // Unity's bool conversion treats a null parent as false, so the object stays at the root.
        if (parent)
        {
            o.transform.parent = parent.transform;
        }
        objects.Add(o);
        return o;
    }

    // The object of that name already built, else a new one; fields of several scripts name the same object.
    static GameObject Named(string name, GameObject parent)
    {
        // The alias is applied first, so both names land on one key.
        name = sameObject.GetValueOrDefault(name, name);
        // parent only counts when creating. A later lookup under another parent returns the first
        // object where it already sits.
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
        // DeclaredOnly skips inherited public fields, so only fields declared on T itself are
        // filled.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.FieldType == typeof(GameObject))
            {
                // A GameObject field gets the object named like the field, created under the same
                // parent if it is new.
                f.SetValue(script, Named(f.Name, parent));
            }
            else if (f.FieldType.IsSubclassOf(typeof(Component)))
            {
                GameObject o = Named(f.Name, parent);
                // A component-typed field reuses a component of that type already on the object,
                // or adds one. Two scripts naming the same object and type therefore share one
                // component. Fields of any other type keep their values.
                f.SetValue(script, o.components.FirstOrDefault(f.FieldType.IsInstanceOfType) ?? o.AddComponent(f.FieldType));
            }
        }
        return script;
    }
}
