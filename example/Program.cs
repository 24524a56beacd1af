// The start: a console host that does Unity's part for the scripts. It builds each scene in code
// as the editor's scene would hold it, turns typed lines into clicks, keys and collisions, runs
// frames of 0.25 s and prints what was shown (+Name) or hidden (-Name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The active state last printed for each object made by Make. Changes compares it with
    /// activeSelf, so an object hidden only through its parent is never reported.
    /// </summary>
    static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    /// <summary>
    /// The scene's UI script: ButtonControllers on the menu and UIController on a level. Click
    /// calls its public methods by name.
    /// </summary>
    static MonoBehaviour ui;

    static Program()
    {
        // Build list: index 0 is 1-Menu and LevelN has index N, which Build reads to tell the menu
        // from a level.
        Engine.Scenes = new[] { "1-Menu" }.Concat(Enumerable.Range(1, 10).Select(n => "Level" + n)).ToArray();
        // Build runs inside the next frame, after Engine has dropped the old scene's objects and
        // before that frame's Start and Update.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene);
    }

    public static void Main()
    {
        Run("load 1-Menu");
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Run(line);
        }
    }

    //---- Commands ----//
    public static void Run(string line)
    {
        string[] word = line.Split(' ');
        string arg = word.Length > 1 ? word[1] : null;
        // Each command that gets past the switch plays seconds / 0.25 frames, rounded up: one by
        // default, six for wait 1.5 (t = 0 to 1.25), none for wait 0.
        float seconds = 0.25f;
        // Set only by key; the key counts as pressed in every frame this command plays.
        KeyCode key = KeyCode.None;
        switch (word[0])
        {
            case "load":
                SceneManager.LoadSceneAsync(arg, LoadSceneMode.Single);
                break;
            case "key":
                if (!Enum.TryParse(arg, out key))
                {
                    Console.WriteLine("unknown key " + arg);
                    return;
                }
                break;
            case "collide":
                // Sends the collision to the first tracked object carrying OnCollision, if there
                // is one. The other object is new, named and tagged after the argument, and is not
                // tracked by shown.
                shown.Keys.FirstOrDefault(g => g.GetComponent<OnCollision>() != null)?.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(arg) { tag = arg } });
                break;
            case "wait":
                seconds = float.Parse(arg);
                break;
            case "show":
                Show(arg);
                return;
            case "prefs":
                // LevelsUnlocked reads as 1 while it is unset.
                Console.WriteLine("EarnedCoins=" + PlayerPrefs.GetInt("EarnedCoins") + " LevelsUnlocked=" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
                return;
            default:
                // Any other word names a method of ui; an unknown name or object plays no frame.
                if (!Click(word[0], arg))
                {
                    return;
                }
                break;
        }
        // Prints what the command changed at once, before any frame runs.
        Changes();
        for (float t = 0; t < seconds; t += 0.25f)
        {
            Engine.Frame(0.25f, key);
            Changes();
        }
    }

    // Clicks a button wired to a public method of the scene's UI script.
    static bool Click(string name, string arg)
    {
        // DeclaredOnly keeps members inherited from MonoBehaviour and Component out of the
        // commands.
        MethodInfo method = ui.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null)
        {
            Console.WriteLine("unknown command " + name);
            return false;
        }
        Type type = method.GetParameters().FirstOrDefault()?.ParameterType;
        // Only the first parameter is used: a bool is parsed from the argument, a GameObject is
        // looked up by name with hidden ones included, and anything else gets the raw string. For
        // example, AllowMovement false passes false.
        object value = type == typeof(bool) ? bool.Parse(arg) : type == typeof(GameObject) ? GameObject.Find(arg) : arg;
        if (type == typeof(GameObject) && value == null)
        {
            Console.WriteLine("unknown object " + arg);
            return false;
        }
        method.Invoke(ui, type == null ? null : new[] { value });
        return true;
    }

    static void Show(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            Console.WriteLine("unknown object " + name);
            return;
        }
        Console.WriteLine(name + (obj.activeInHierarchy ? " shown" : " hidden"));
        foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
        {
            foreach (FieldInfo field in script.GetType().GetFields())
            {
                Console.WriteLine(script.GetType().Name + "." + field.Name + "=" + Text(field.GetValue(script)));
            }
        }
    }

    static string Text(object value) => value switch
    {
        null => "null",
        GameObject obj => obj.name,
        Component component => component.gameObject.name,
        Sprite sprite => sprite.name,
        GameObject[] objects => string.Join(",", objects.Select(Text)),
        _ => value.ToString()
    };

    static void Changes()
    {
        // ToArray takes a copy because the loop writes back into shown, which may not change while
        // it is being enumerated.
        foreach (GameObject obj in shown.Keys.ToArray().Where(g => shown[g] != g.activeSelf))
        {
            Console.WriteLine((obj.activeSelf ? "+" : "-") + obj.name);
            shown[obj] = obj.activeSelf;
        }
    }

    //---- Scenes ----//
    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        obj.transform.parent = parent?.transform;
        // Recorded as already printed, so making an object prints nothing.
        shown[obj] = active;
        return obj;
    }

    static GameObject Tween(string name, bool open, GameObject parent = null)
    {
        GameObject obj = Make(name, true, parent);
        obj.AddComponent<EasyTween>().open = open;
        return obj;
    }

    static void Build(Scene scene)
    {
        Console.WriteLine("scene " + scene.name);
        // Objects of the old scene stop being reported.
        shown.Clear();
        if (scene.buildIndex == 0)
        {
            var menu = Make("Menu").AddComponent<ButtonControllers>();
            menu.MainMenuPanel = Make("MainMenuPanel");
            menu.MainMenuItems = new[] { Tween("MenuItem1", true, menu.MainMenuPanel), Tween("MenuItem2", true, menu.MainMenuPanel) };
            menu.LevelSelectPanel = Make("LevelSelectPanel", false);
            menu.GamePlayScreen = Make("GamePlayScreen", false);
            menu.LevelNameText = Make("LevelNameText", true, menu.GamePlayScreen).AddComponent<Text>();
            menu.FadeObject = Tween("FadeObject", false);
            Tween("Title", false).AddComponent<AnimDelay>().delay = 0.5f;
            ui = menu;
            return;
        }
        var level = Make("Canvas").AddComponent<UIController>();
        // Every public GameObject field of UIController gets an object of the same name, so
        // commands and show can find it by that name; only these six start shown.
        string[] shownAtStart = { "Level_Start", "InGame", "B_Pause", "FocusPanel", "Tony_Health_Bar_Bg", "Companion_Jhony_Health_Bar_Bg" };
        foreach (FieldInfo field in typeof(UIController).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(level, Make(field.Name, shownAtStart.Contains(field.Name)));
        }
        // Both panel tweens share the name Panel_Anim; Find by that name gives the one under
        // Level_Start, since it is made first.
        Tween("Panel_Anim", true, level.Level_Start);
        Tween("Panel_Anim", true, level.Level_Pause);
        level.Crouch = new Sprite { name = "Crouch" };
        level.Stand = new Sprite { name = "Stand" };
        level.Btn_Crouch.AddComponent<Image>().sprite = level.Crouch;
        level.FadeImage = Make("FadeImage", false).AddComponent<Image>();
        level.Car_Scene = new[] { Make("Car_Scene1", false), Make("Car_Scene2", false) };
        level.TopDownScene = new[] { Make("TopDownScene1"), Make("TopDownScene2") };
        level.GM = Make("GameManager").AddComponent<GameManager>();
        level.GM.UI = level;
        // Only the first weapon starts shown, which matches GameManager's weapon index starting at
        // 0.
        level.GM.Weapons = new[] { Make("Weapon1"), Make("Weapon2", false) };
        Make("AdsManager").AddComponent<AdsManager>();
        // The car is the only object built here that collide can reach; its prompt is the
        // enter-car button.
        Make("Car").AddComponent<OnCollision>().Prompt = level.Btn_EnterCar;
        ui = level;
    }
}
