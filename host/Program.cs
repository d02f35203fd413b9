// The host's part, as a short example: Unity's player loop, the Android app's UnitySendMessage and
// the Cardboard gaze pointer. Loads SplashIOS, then runs one command a line, and a frame of 0.1 s
// after each: send OBJECT METHOD [DATA], enter PATH, exit PATH, wait SECONDS, end, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.LoadScene("SplashIOS", LoadSceneMode.Single);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    try
    {
        Run(words);
    }
    catch (Exception e)
    {
        Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
    }
    Engine.Frame(0.1f);
}

static void Run(string[] words)
{
    switch (words[0])
    {
        case "send" when words.Length >= 3:
            Active(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : "");
            break;
        case "enter" when words.Length == 2:
            Gazed(words[1]).OnPointerEnter(new BaseEventData());
            break;
        case "exit" when words.Length == 2:
            Gazed(words[1]).OnPointerExit(new BaseEventData());
            break;
        case "wait" when words.Length == 2:
            // The frame after every command is the last of these.
            for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.1); i > 1; i--)
            {
                Engine.Frame(0.1f);
            }
            break;
        case "end" when words.Length == 1:
            UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>().End();
            break;
        case "show" when words.Length == 1:
            Engine.roots.ToList().ForEach(root => Show(root, 0));
            break;
        default:
            Console.WriteLine("bad line: " + string.Join(" ", words));
            break;
    }
}

static GameObject Active(string path) =>
    GameObject.Find(path) ?? throw new ArgumentException("no such active object: " + path);

static EventTrigger Gazed(string path) =>
    Active(path).GetComponent<EventTrigger>() ?? throw new ArgumentException("nothing to gaze at on " + path);

static void Show(Transform t, int depth)
{
    GameObject go = t.gameObject;
    if (!go.activeSelf)
    {
        return;
    }
    string line = new string(' ', 2 * depth) + go.name;
    Text text = go.GetComponent<Text>();
    RawImage image = go.GetComponent<RawImage>();
    Button button = go.GetComponent<Button>();
    line += text == null ? "" : $" \"{text.text}\"";
    line += image == null || image.texture == null ? "" : " texture=" + image.texture.name;
    line += button == null ? "" : " colour=" + button.colors.normalColor;
    line += t.localScale.Equals(new Vector3(1, 1, 1)) ? "" : " scale=" + t.localScale;
    Console.WriteLine(line);
    for (int i = 0; i < t.childCount; i++)
    {
        Show(t.GetChild(i), depth + 1);
    }
}
