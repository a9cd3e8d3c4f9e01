using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: sets the save folder and app identifier, registers the scenes, loads "Main",
/// and carries out the commands click, wait and show.
/// </summary>
public static class Host
{
    public static void Start(string saveFolder)
    {
        Application.persistentDataPath = saveFolder;
        Application.identifier = "com.example.zonefuel";
        EngineLoop.RegisterScene("Main", Scenes.MainScene);
        EngineLoop.RegisterScene("Gameplay", Scenes.GameplayScene);
        // This only records the scene name; the frame run next builds the scene and sends Awake,
        // OnEnable, Start and the first Update.
        SceneManager.LoadSceneAsync("Main");
        // Run makes round(seconds / fixedDeltaTime) frames, so passing fixedDeltaTime runs exactly
        // one frame.
        EngineLoop.Run(Time.fixedDeltaTime);
    }

    /// <summary>
    /// click &lt;object&gt; &lt;method&gt; [arg] | wait &lt;seconds&gt; | show [object]; returns what to print.
    /// </summary>
    public static string Command(string line)
    {
        // A limit of four pieces keeps spaces in a click argument: "click a B hello world" gives
        // arg "hello world".
        var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length >= 3 && words[0] == "click") return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
        if (words.Length == 2 && words[0] == "wait")
        {
            // The invariant culture makes "0.5" mean half a second on any machine; at 0.02 s per
            // frame that is 25 frames.
            EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return null;
        }
        // An empty line has no first word, so FirstOrDefault gives null rather than throwing, and
        // the next line returns null so nothing is printed.
        if (words.Length <= 2 && words.FirstOrDefault() == "show") return Show(words.Length > 1 ? words[1] : null);
        return words.Length == 0 ? null : "commands: click <object> <method> [arg], wait <seconds>, show [object]";
    }

    /// <summary>
    /// The first object with that name, active or not; prefabs are not in the list and are never
    /// found.
    /// </summary>
    static GameObject Find(string name) => EngineLoop.SceneObjects.FirstOrDefault(g => g.name == name);

    /// <summary>What a button, the use key or a trigger does: calls the method on the object's scripts.</summary>
    static string Click(string name, string method, string arg)
    {
        var target = Find(name);
        if (target == null) return "no object " + name;
        var button = target.GetComponent<Button>();
        // Only a Button that is not interactable blocks the call; objects without a Button can
        // always be clicked.
        if (button != null && !button.interactable) return name + " is not interactable";
        // With an argument, only methods taking exactly one parameter match; without one, only
        // methods taking none.
        int count = arg == null ? 0 : 1;
        bool found = false;
        // Every behaviour is tried, then the GameObject itself, so "click x SetActive false"
        // reaches GameObject.SetActive(bool).
        foreach (object script in target.GetComponents<MonoBehaviour>().Append<object>(target))
        {
            var m = script is GameObject
                ? typeof(GameObject).GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count)
                : EngineLoop.Message(script.GetType(), method, count);
            if (m == null) continue;
            found = true;
            // Every matching script gets the call, so two scripts with the same method both run;
            // an exception thrown inside the method is printed, and the loop goes on.
            try { m.Invoke(script, count == 0 ? null : new[] { Argument(arg, m.GetParameters()[0].ParameterType) }); }
            catch (TargetInvocationException e) { EngineLoop.Report(e.InnerException); }
        }
        // Null means success, and the caller prints nothing.
        return found ? null : "no method " + method + " on " + name;
    }

    /// <summary>
    /// A GameObject parameter is found by name (null when there is none), an enum by member name,
    /// and anything else is converted, e.g. "3" to int 3 or "true" to bool.
    /// </summary>
    static object Argument(string arg, Type type) =>
        type == typeof(GameObject) ? Find(arg)
        : type.IsEnum ? Enum.Parse(type, arg)
        : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    /// <summary>The scene, the time scale, then the object (or every root) and its active children.</summary>
    public static string Show(string name)
    {
        var text = new StringBuilder("scene " + EngineLoop.SceneName + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + "\n");
        // Without a name every root is listed; with a name only that object, and a missing one
        // gives a message instead of the tree.
        var tops = name == null ? EngineLoop.SceneObjects.Where(g => g.transform.parent == null).ToArray() : new[] { Find(name) };
        foreach (var g in tops)
        {
            if (g == null) return "no object " + name;
            Describe(text, g, 0);
        }
        return text.ToString();
    }

    static void Describe(StringBuilder text, GameObject g, int depth)
    {
        text.Append(' ', depth * 2).Append(g.name);
        // An inactive object is named but not detailed, and its children are skipped.
        if (!g.activeInHierarchy)
        {
            text.Append(" (inactive)\n");
            return;
        }
        var label = g.GetComponent<Text>();
        var image = g.GetComponent<Image>();
        var sprite = g.GetComponent<SpriteRenderer>();
        var slider = g.GetComponent<Slider>();
        if (label != null) text.Append(" \"" + label.text + "\"");
        // Fill is shown only below 1, with at most two decimals: 0.5 prints as "fill=0.5".
        if (image != null && image.fillAmount < 1) text.Append(" fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        // The colour comes from the first of Text, Image and SpriteRenderer present; white is left
        // out.
        var color = label?.color ?? image?.color ?? sprite?.color;
        if (color != null && !color.Equals(Color.white)) text.Append(" color=" + color);
        if (slider != null) text.Append(" value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        if (g.GetComponent<Button>()?.interactable == false || g.GetComponent<CanvasGroup>()?.interactable == false) text.Append(" not interactable");
        if (!g.transform.position.Equals(Vector3.zero)) text.Append(" position=" + g.transform.position);
        if (!g.transform.localScale.Equals(Vector3.one)) text.Append(" scale=" + g.transform.localScale);
        text.Append('\n');
        // Only children that are active themselves are listed, so "(inactive)" can appear only on
        // the top objects.
        for (int i = 0; i < g.transform.childCount; i++)
            if (g.transform.GetChild(i).gameObject.activeSelf) Describe(text, g.transform.GetChild(i).gameObject, depth + 1);
    }
}
