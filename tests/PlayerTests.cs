/*
 * Exercises playback through Host: tests start a video through Callback_init or a wall cell, then
 * check the control and end panels, the media log lines and the host events. StartVideo passes
 * video id 5 with a thumbnail and a vrMode, so the end panel's request and background come from
 * that init. VideoEnds calls End on the scene's MediaPlayerCtrl to trigger end handling without
 * playing anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class PlayerTests
{
    const string Wall = "UILayer/VideoListWallPanel/";
    const string Control = "UILayer/ControlPanel/";
    const string End = "UILayer/PlayEndPanel/";

    static void StartVideo(string src, string vrMode = "true")
    {
        StartMain();
        Send("App", "Callback_init", "{\"id\":\"5\",\"src2k\":\"" + src + "\",\"vrMode\":\"" + vrMode + "\",\"thumb\":\"" + Thumb("five") + "\"}");
    }

    static void VideoEnds() => Object.FindObjectOfType<MediaPlayerCtrl>().End();

    /// <summary>
    /// Returns the log from the mark line onwards, the mark included; a missing mark gives an empty
    /// array.
    /// </summary>
    static string[] LinesAfter(string mark) => Lines.SkipWhile(l => l != mark).ToArray();

    [Fact]
    public void DwellOnACellPlaysItsVideoAndACellWithoutUrlIsToasted()
    {
        StartMain();
        Send("App", "Callback_init");
        // "b=" gives item1 an empty src2k, because Video takes the text after = as the source.
        Send("App", "Callback_Query_Video_List", Array("a", "b=", "c"));

        Dwell(Wall + "item0/Image");
        Assert.True(Shown("UILayer/ControlPanel") && Shown("Root/MediaLayer"));
        Assert.False(Shown(Wall) || Shown("UILayer/ToolbarPanel"));
        Assert.Contains("media: load file:///sdcard/a.mp4", Lines);

        // Callback_Init_Hall brings the wall back so that item1 can be dwelled.
        Send("App", "Callback_Init_Hall");
        Dwell(Wall + "item1/Image");
        Assert.Equal(("9101", "Platform_Query_Video_List", "视频连接为空"), LastHostEvent);

        // A shorter page empties item2: it no longer plays the video it showed before.
        Send("App", "Callback_Query_Video_List", List(1, "d"));
        Dwell(Wall + "item2/Image");
        Assert.Equal(("9101", "Platform_Query_Video_List", "视频连接为空"), LastHostEvent);
        Assert.DoesNotContain("media: load file:///sdcard/c.mp4", Lines);
    }

    [Fact]
    public void PlayButtonPausesAndPlaysOnceTheVideoIsReady()
    {
        StartVideo("/sdcard/a.mp4");

        // Play toggles on Enter alone, with no dwell: first to pause with ic_play, then after Exit
        // and Enter back to play with ic_pause.
        Enter(Control + "PlayButton");
        Assert.Equal("media: pause", Lines.Last(l => l.StartsWith("media:")));
        Assert.Equal("ic_play", Texture(Control + "PlayButton"));

        Exit(Control + "PlayButton");
        Enter(Control + "PlayButton");
        Assert.Equal("media: play", Lines.Last(l => l.StartsWith("media:")));
        Assert.Equal("ic_pause", Texture(Control + "PlayButton"));
    }

    [Fact]
    public void PlayButtonBeforeAnyVideoAsksTheMediaPlayerNothing()
    {
        StartMain();
        Send("App", "Callback_init");
        // Play Movie with nothing loaded, followed by Enter on play, must log no pause, play or
        // load.
        Send("App", "Callback_Play_Movie");

        Enter(Control + "PlayButton");
        Assert.DoesNotContain(Lines, l => l == "media: pause" || l == "media: play" || l.StartsWith("media: load"));
    }

    [Theory]
    [InlineData("http://127.0.0.1/v.mp4")]
    [InlineData("file:///sdcard/v.mp4")]
    public void UrlWithASchemeIsLoadedAsItIs(string url)
    {
        StartVideo(url);

        Assert.Contains("media: load " + url, Lines);
    }

    [Fact]
    public void EndShowsTheEndPanelAndItsNeighboursPlay()
    {
        StartVideo("/sdcard/a.mp4");
        // On end the panel appears at scale 0.2, the host gets 9206 with id 5 and the background
        // shows the init's thumbnail; a second later it is at 0.5 and 100 units along z.
        VideoEnds();

        Assert.True(Shown("UILayer/PlayEndPanel"));
        Assert.False(Shown("UILayer/ControlPanel"));
        Assert.Equal(0.2f, Scale("UILayer/PlayEndPanel"));
        Assert.Equal(("9206", "Platform_Query_Video_Next_Prev", "5"), LastHostEvent);
        Assert.Equal(Thumb("five"), Texture(End + "BackgroundImage"));
        Wait(1);
        Assert.Equal(0.5f, Scale("UILayer/PlayEndPanel"), 3);
        Assert.Equal(100, Find("UILayer/PlayEndPanel").transform.position.z, 3);

        // The next/prev answer names the two neighbour cells; dwelling Prev loads p and brings the
        // control panel back.
        Send("App", "Callback_Query_Video_Next_Prev", "{\"next\":" + Video("n") + ",\"prev\":" + Video("p") + "}");
        Assert.Equal("n", Text(End + "NextVideo/Text"));
        Assert.Equal("p", Text(End + "PrevVideo/Text"));
        Dwell(End + "PrevVideo/Image");
        Assert.Equal("media: load file:///sdcard/p.mp4", Lines.Last(l => l.StartsWith("media:")));
        Assert.True(Shown("UILayer/ControlPanel"));

        // A second end and answer: the chosen video is loaded once.
        VideoEnds();
        Send("App", "Callback_Query_Video_Next_Prev", "{\"next\":" + Video("n") + ",\"prev\":" + Video("p") + "}");
        Dwell(End + "NextVideo/Image");
        Assert.Single(Lines, l => l == "media: load file:///sdcard/n.mp4");
    }

    [Fact]
    public void EndPanelIsPlacedAlongATurnedHead()
    {
        StartVideo("/sdcard/a.mp4");
        Transform head = Find("Cardboard/Head").transform;
        // A 90° yaw turns the head's forward to +x, so the panel should sit at x 100, z 0 and
        // share the head's rotation.
        head.rotation = Quaternion.Euler(0, 90, 0);
        VideoEnds();
        Wait(1);

        Transform panel = Find("UILayer/PlayEndPanel").transform;
        Assert.Equal(100, panel.position.x, 3);
        Assert.Equal(0, panel.position.z, 3);
        Assert.Equal(head.rotation, panel.rotation);
    }

    [Fact]
    public void ReplayUnloadsAndLoadsTheSameVideo()
    {
        StartVideo("/sdcard/a.mp4");
        VideoEnds();
        Dwell(End + "ReplayButton");

        // Only media lines after the playEnd:5 line count, which leaves out the first load; replay
        // unloads before loading a.mp4 again.
        string[] after = LinesAfter("playEnd:5").Where(l => l.StartsWith("media:")).ToArray();
        Assert.Equal(new[] { "media: unload", "media: load file:///sdcard/a.mp4" }, after);
        Assert.True(Shown("UILayer/ControlPanel"));
        Assert.False(Shown("UILayer/PlayEndPanel"));
    }

    [Fact]
    public void ReturnGoesToTheHallInVrModeAndToTheHostOtherwise()
    {
        // With vrMode false, Return sends 9100 with empty data to the host and keeps the control
        // panel.
        StartVideo("/sdcard/a.mp4", vrMode: "false");
        Dwell(Control + "ReturnButton");
        Assert.Equal(("9100", "Platform_Return", ""), LastHostEvent);
        Assert.True(Shown("UILayer/ControlPanel"));

        // A re-init with vrMode true makes Return go to the hall instead and unload the media.
        Send("App", "Callback_init", "{\"id\":\"5\",\"src2k\":\"/sdcard/a.mp4\",\"vrMode\":\"true\"}");
        Dwell(Control + "ReturnButton");
        Assert.True(Shown(Wall) && Shown("UILayer/ToolbarPanel"));
        Assert.False(Shown("Root/MediaLayer") || Shown("UILayer/ControlPanel"));
        Assert.Equal("media: unload", Lines.Last(l => l.StartsWith("media:")));
    }

    [Fact]
    public void BackToSplashThenMainStartsAfresh()
    {
        StartVideo("/sdcard/a.mp4");
        // The old App is kept to check it is destroyed; Unity's == reports a destroyed object as
        // null.
        App old = App.Instance;
        Send("App", "Callback_Return_Splash");
        // The two lines after the start marker are the unload and then the SplashIOS scene load,
        // in that order.
        Assert.Equal(new[] { "media: unload", "scene: load SplashIOS" }, LinesAfter("return splash screen start").Skip(1).Take(2));
        Assert.True(old == null);

        // Entering Main again creates a new App that becomes App.Instance and fills the wall as
        // before.
        Send("Splash", "Callback_To_Mall");
        Assert.Same(Object.FindObjectOfType<App>(), App.Instance);
        Send("App", "Callback_init");
        Send("App", "Callback_Query_Video_List", Array("again"));
        Assert.Equal("again", Text(Wall + "item0/Text"));
    }
}
