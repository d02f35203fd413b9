using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the stand-in scenes as the host example does: a frame of 0.1 s after each step.</summary>
static class Host
{
    public static StringWriter output;

    /// <summary>Loads SplashIOS, then Main through the splash, as the Android host starts the app.</summary>
    public static void StartMain()
    {
        output = new StringWriter();
        Console.SetOut(output);
        AndroidJavaClass.hostEvents.Clear();
        SceneManager.LoadScene("SplashIOS", LoadSceneMode.Single);
        Send("Splash", "Callback_To_Mall");
    }

    public static void Send(string target, string method, string data = "")
    {
        GameObject.Find(target).SendMessage(method, data);
        Engine.Frame(0.1f);
    }

    public static void Enter(string path)
    {
        Find(path).GetComponent<EventTrigger>().OnPointerEnter(new BaseEventData());
        Engine.Frame(0.1f);
    }

    public static void Exit(string path)
    {
        Find(path).GetComponent<EventTrigger>().OnPointerExit(new BaseEventData());
        Engine.Frame(0.1f);
    }

    public static void Wait(double seconds)
    {
        for (int i = (int)Math.Round(seconds / 0.1); i > 0; i--)
        {
            Engine.Frame(0.1f);
        }
    }

    public static void Dwell(string path)
    {
        Enter(path);
        Wait(2.1);
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public static string Texture(string path) => Find(path).GetComponent<UnityEngine.UI.RawImage>().texture?.name;

    public static float Scale(string path) => Find(path).transform.localScale.x;

    /// <summary>A thumbnail file that can be read, as a file:// url.</summary>
    public static string Thumb(string name)
    {
        string file = Path.Combine(Path.GetTempPath(), name + ".png");
        File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71 });
        return "file://" + file;
    }

    /// <summary>A list answer: each video is NAME or NAME=SRC, its thumb Thumb(NAME).</summary>
    public static string List(int recordCount, params string[] videos) =>
        $"{{\"recordCount\":{recordCount},\"list\":{Array(videos)}}}";

    public static string Array(params string[] videos) => "[" + string.Join(",", videos.Select(Video)) + "]";

    public static string Video(string video)
    {
        string[] v = video.Split('=');
        string src = v.Length > 1 ? v[1] : "/sdcard/" + v[0] + ".mp4";
        return $"{{\"id\":\"{v[0]}\",\"name\":\"{v[0]}\",\"thumb\":\"{Thumb(v[0])}\",\"src2k\":\"{src}\"}}";
    }

    public static bool Shown(string path) => GameObject.Find(path) != null;

    public static (string type, string owner, string data) LastHostEvent => AndroidJavaClass.hostEvents.Last();

    public static string[] Lines => output.ToString().Split('\n', StringSplitOptions.TrimEntries);
}
