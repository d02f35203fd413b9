// Stand-in for Easy Movie Texture's MediaPlayerCtrl, a video renderer plug-in: prints each call
// ("media: ..."), keeps the url and whether it plays, and raises its events as the plug-in does.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoReady();
    public delegate void VideoEnd();
    public delegate void VideoFirstFrameReady();

    public VideoReady OnReady;
    public VideoEnd OnEnd;
    public VideoFirstFrameReady OnVideoFirstFrameReady;

    bool loading;
    public string url { get; private set; }
    public bool playing { get; private set; }

    public void Load(string url)
    {
        Console.WriteLine("media: load " + url);
        this.url = url;
        loading = true;
    }

    public void UnLoad()
    {
        Console.WriteLine("media: unload");
        url = null;
        loading = playing = false;
        GetComponent<Renderer>().material.mainTexture = null;
    }

    public void Play()
    {
        Console.WriteLine("media: play");
        playing = true;
    }

    public void Pause()
    {
        Console.WriteLine("media: pause");
        playing = false;
    }

    public void SeekTo(int position)
    {
        Console.WriteLine("media: seek " + position);
    }

    /// <summary>The frame after a Load the video is ready, shows its first frame and plays.</summary>
    void Update()
    {
        if (loading)
        {
            loading = false;
            playing = true;
            GetComponent<Renderer>().material.mainTexture = new Texture2D { name = url };
            OnReady?.Invoke();
            OnVideoFirstFrameReady?.Invoke();
        }
    }

    /// <summary>Stand-in only: the stream reaches its end.</summary>
    public void End()
    {
        playing = false;
        OnEnd?.Invoke();
    }
}
