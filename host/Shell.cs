using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the typed commands (one a line) and prints what Unity would show: show, click, type,
/// press, release, wait, prefs, quit; network and room set the world outside the game (the Photon
/// server). Every command but wait and quit is followed by one frame.
/// </summary>
public class Shell
{
    static readonly Assembly GameAssembly = typeof(SplashScreenImage).Assembly;

    readonly TextWriter m_Out;

    public Shell(TextWriter output)
    {
        m_Out = output;
    }

    public void Run(TextReader input)
    {
        string line;
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            m_Out.WriteLine("> " + line.Trim());
            if (!Execute(words))
            {
                break;
            }
        }
    }

    bool Execute(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "quit":
                Application.Quit();
                EngineHost.Frame();
                return false;
            case "wait":
                EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (KeyValuePair<string, string> pref in PlayerPrefs.All())
                {
                    m_Out.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            case "press":
            case "release":
                bool down = words[0] == "press";
                Input.SetButton(arg, down);
                Input.SetAxis(arg, down ? (words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1f) : 0f);
                break;
            case "click":
                Click(arg, words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                break;
            case "type":
                TypeInto(arg, string.Join(" ", words.Skip(2)));
                break;
            case "network":
                PhotonNetwork.SimulateConnectionFailure = arg == "down";
                break;
            case "room":
                OpenRoomOfAnotherPlayer(arg, string.Join(" ", words.Skip(2)));
                break;
            default:
                m_Out.WriteLine("unknown command: " + words[0] + " (show, click Type[@Object][#N].Method [arg], type FIELD TEXT, press/release NAME [value], wait SECONDS, prefs, network down/up, room NAME LEVEL, quit)");
                return true;
        }
        EngineHost.Frame();
        return true;
    }

    /// <summary>
    /// The active windows: active GameObjects that hold a game component, with the texts, sliders,
    /// toggles, input fields and sounds that show under each.
    /// </summary>
    void Show()
    {
        List<GameObject> windows = new List<GameObject>();
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour.GetType().Assembly == GameAssembly && !windows.Contains(behaviour.gameObject))
            {
                windows.Add(behaviour.gameObject);
            }
        }
        foreach (GameObject window in windows)
        {
            IEnumerable<string> names = window.GetComponents<MonoBehaviour>().Where(b => b.GetType().Assembly == GameAssembly).Select(b => b.GetType().Name);
            m_Out.WriteLine("[" + PathOf(window.transform) + "] " + string.Join(", ", names));
            foreach (Component part in window.GetComponentsInChildren<Component>())
            {
                string value = ValueOf(part);
                if (value != null && OwnerOf(part.transform, windows) == window)
                {
                    m_Out.WriteLine("    " + part.name + ": " + value);
                }
            }
        }
    }

    static GameObject OwnerOf(Transform t, List<GameObject> windows)
    {
        for (; t != null; t = t.parent)
        {
            if (windows.Contains(t.gameObject))
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static string ValueOf(Component part)
    {
        if (part is Text text && text.enabled)
        {
            return "\"" + text.text + "\"";
        }
        if (part is Button)
        {
            return "button";
        }
        if (part is Slider slider)
        {
            return "slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        }
        if (part is Toggle toggle)
        {
            return "toggle " + (toggle.isOn ? "on" : "off");
        }
        if (part is InputField field)
        {
            return "input \"" + field.text + "\"";
        }
        if (part is AudioSource sound)
        {
            return "sound " + sound.volume.ToString("0.##", CultureInfo.InvariantCulture) + (sound.isPlaying ? ", playing " + sound.clip.name : "");
        }
        return null;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Taps the scene's button: calls a public method on the active instance of a game component,
    /// refused where buttons target that method of that instance and none of them is active and
    /// interactable (methods no button targets are called as they are). "Type@Object.Method" picks
    /// the instance on the object whose name starts so, where the scene holds several (one button
    /// per pack, say); "#N" after it picks the N-th of them (rows that share a name).
    /// </summary>
    void Click(string target, string arg)
    {
        int dot = target == null ? -1 : target.LastIndexOf('.');
        string typeName = dot < 0 ? null : target.Substring(0, dot);
        int number = 1;
        int hash = typeName == null ? -1 : typeName.IndexOf('#');
        if (hash >= 0)
        {
            number = int.Parse(typeName.Substring(hash + 1));
            typeName = typeName.Substring(0, hash);
        }
        string objectName = null;
        int at = typeName == null ? -1 : typeName.IndexOf('@');
        if (at >= 0)
        {
            objectName = typeName.Substring(at + 1);
            typeName = typeName.Substring(0, at);
        }
        Type type = typeName == null ? null : GameAssembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
        if (type == null)
        {
            m_Out.WriteLine("no such game component: " + target);
            return;
        }
        Component instance = UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().Where(c => c.gameObject.activeInHierarchy && (objectName == null || c.name.StartsWith(objectName, StringComparison.Ordinal))).Skip(number - 1).FirstOrDefault();
        if (instance == null)
        {
            m_Out.WriteLine("no active " + type.Name + (objectName == null ? "" : " on " + objectName) + (hash < 0 ? "" : " #" + number));
            return;
        }
        string methodName = target.Substring(dot + 1);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            m_Out.WriteLine("no public method " + methodName + " on " + type.Name + (arg == null ? " without arguments" : " with one argument"));
            return;
        }
        Button[] buttons = Resources.FindObjectsOfTypeAll<Button>().Where(b => Enumerable.Range(0, b.onClick.GetPersistentEventCount()).Any(i => b.onClick.GetPersistentTarget(i) == instance && b.onClick.GetPersistentMethodName(i) == methodName)).ToArray();
        if (buttons.Length > 0 && !buttons.Any(b => b.gameObject.activeInHierarchy && b.interactable))
        {
            m_Out.WriteLine("refused: hidden or not interactable: " + string.Join(", ", buttons.Select(b => PathOf(b.transform))));
            return;
        }
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        try
        {
            method.Invoke(instance, args);
        }
        catch (TargetInvocationException e)
        {
            m_Out.WriteLine("ERROR " + e.InnerException);
        }
    }

    /// <summary>
    /// Types the text into the active input field of that name and ends the edit, as the user
    /// does: the field's onEndEdit listeners get the text.
    /// </summary>
    void TypeInto(string fieldName, string text)
    {
        InputField field = UnityEngine.Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.name == fieldName && f.gameObject.activeInHierarchy);
        if (field == null)
        {
            m_Out.WriteLine("no active input field " + fieldName);
            return;
        }
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    /// <summary>
    /// Another player (absent: the Photon stand-in has one local player) opens a room for the level
    /// of that name on the server, with the properties the game gives its rooms
    /// (CustomPhotonConnections.createPhotonRoom, MenuLobby's "DM" mode and room size).
    /// </summary>
    void OpenRoomOfAnotherPlayer(string roomName, string levelName)
    {
        solneNiaSeasonList seasons = (solneNiaSeasonList)Resources.Load("solneNiaSeasonList");
        solneNiaLevel level = seasons.solneNiaSeasons.SelectMany(s => s.SeasonLevels).FirstOrDefault(l => l.levelNAME == levelName);
        if (roomName == null || level == null)
        {
            m_Out.WriteLine("room NAME LEVEL: no level named " + levelName);
            return;
        }
        RoomOptions options = new RoomOptions { MaxPlayers = 10, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() };
        options.CustomRoomProperties.Add("LevelName", level.levelNAME);
        options.CustomRoomProperties.Add("MapName", level.levelSpecDefinition.sceneName);
        options.CustomRoomProperties.Add("GameMode", "DM");
        options.CustomRoomPropertiesForLobby = new[] { "LevelName", "MapName", "GameMode" };
        PhotonNetwork.SimulateRoomOfAnotherPlayer(roomName, "Rival", options);
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().FirstOrDefault(c => c.name == arg && c.gameObject.activeInHierarchy);
        }
        if (type == typeof(GameObject))
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == arg && g.activeInHierarchy);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }
}
