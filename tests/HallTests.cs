/*
 * Drives the hall scene through Host: each test starts Main, feeds host callbacks to the App
 * object as JSON text, dwells on panels, then checks which objects exist, what cells and page
 * buttons show and which events went to the host. A dwell is an Enter plus 2.1 s of 0.1 s frames,
 * so it completes before the next step. Queries are compared as type plus data text built by
 * Query; the owner field is checked where the whole LastHostEvent is compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class HallTests
{
    const string Wall = "UILayer/VideoListWallPanel/";
    /// <summary>
    /// The page strip and the label group both sit under the wall's controll4 child, which is one
    /// of the wall's nine children counted later.
    /// </summary>
    const string Strip = Wall + "controll4/Pagination/";
    const string Labels = Wall + "controll4/LabelWall/";

    /// <summary>
    /// An init with no data leaves the app in the hall with splash and wall shown, and it sends the
    /// page 1 query.
    /// </summary>
    static void StartHall()
    {
        StartMain();
        Send("App", "Callback_init");
    }

    /// <summary>Page 1 of 24 records answered twice: the first builds the label group, the second draws its strip.</summary>
    static void StartStrip()
    {
        StartHall();
        Send("App", "Callback_Query_Video_List", List(24, "a"));
        Send("App", "Callback_Query_Video_List", List(24, "a"));
    }

    /// <summary>
    /// Drops the owner field so the result can be compared with Query; after the first hall query
    /// it reads 9201 followed by the page 1 JSON.
    /// </summary>
    static string LastQuery => LastHostEvent.type + " " + LastHostEvent.data;

    /// <summary>
    /// Builds the expected text for a query of size 8; Query(3, type: "9203") gives 9203 and
    /// {"page":"3","size":"8","keyword":""}.
    /// </summary>
    static string Query(int page, string keyword = "", string type = "9201") =>
        type + " {\"page\":\"" + page + "\",\"size\":\"8\",\"keyword\":\"" + keyword + "\"}";

    [Fact]
    public void InitWithoutVideoShowsSplashAndWallAndAsksForPageOne()
    {
        StartHall();

        Assert.True(Shown("UILayer/SplashPanel") && Shown(Wall));
        Assert.False(Shown("UILayer/ToolbarPanel") || Shown("UILayer/ControlPanel") || Shown("UILayer/PlayEndPanel"));
        Assert.False(Shown("Root/MediaLayer"));
        Assert.Equal(("9201", "Platform_Query_Video_List", "{\"page\":\"1\",\"size\":\"8\",\"keyword\":\"\"}"), LastHostEvent);
    }

    [Fact]
    public void InitWithVideoPlaysItWithVrModeOff()
    {
        StartMain();
        Send("App", "Callback_init", "{\"id\":\"5\",\"src2k\":\"/sdcard/a.mp4\",\"vrMode\":\"false\"}");

        Assert.True(Shown("UILayer/ControlPanel") && Shown("Root/MediaLayer"));
        Assert.Contains("media: load file:///sdcard/a.mp4", Lines);
        Assert.Equal("ic_pause", Texture("UILayer/ControlPanel/PlayButton"));
        Assert.False(Object.FindObjectOfType<Cardboard>().VRModeEnabled);
    }

    [Fact]
    public void FirstRunAnswerTurnsVrOnAndShowsTheHallWithoutAskingAgain()
    {
        StartMain();
        Send("App", "Callback_init", "{\"id\":\"5\",\"src2k\":\"/sdcard/a.mp4\",\"vrMode\":\"false\"}");
        // The answer false turns VR mode on and opens the hall with its toolbar, hiding the
        // splash.
        Send("App", "Callback_Query_First_Run", "false");

        Assert.True(Object.FindObjectOfType<Cardboard>().VRModeEnabled);
        Assert.True(Shown(Wall) && Shown("UILayer/ToolbarPanel"));
        Assert.False(Shown("UILayer/SplashPanel"));
        Assert.Equal(Query(1), LastQuery);

        // StartMain cleared hostEvents, so a single 9201 event proves the repeated answer sent no
        // second query.
        Send("App", "Callback_Query_First_Run", "false");
        Assert.Single(AndroidJavaClass.hostEvents, e => e.type == "9201");
    }

    [Fact]
    public void SplashButtonShowsTheHallAndEndsTheFirstRun()
    {
        StartHall();
        Dwell("UILayer/SplashPanel/SplashButton");

        Assert.Equal(("9205", "Platform_Query_Set_First_Run", "false"), LastHostEvent);
        Assert.True(Shown("UILayer/ToolbarPanel"));
        Assert.False(Shown("UILayer/SplashPanel"));
    }

    [Fact]
    public void VideoWallFillsCellsBuildsTheLabelGroupOnceAndReusesCells()
    {
        StartHall();
        // An array answer without recordCount still fills the cells. The fifth record lands in
        // item5, not item4, and item6, past the records, shows the placeholder text and the
        // default texture with its Icon child gone.
        Send("App", "Callback_Query_Video_List", Array("a", "b", "c", "d", "e"));

        Assert.Equal("a", Text(Wall + "item0/Text"));
        Assert.Equal(Thumb("a"), Texture(Wall + "item0/Image"));
        Assert.Equal("d", Text(Wall + "item3/Text"));
        Assert.Equal("e", Text(Wall + "item5/Text"));
        Assert.Equal("暂无视频", Text(Wall + "item6/Text"));
        Assert.Equal("ic_video_wall_default", Texture(Wall + "item6/Image"));
        Assert.False(Shown(Wall + "item6/Icon"));
        Assert.True(Shown(Wall + "controll4/LabelWall"));

        // A shorter answer rewrites the same cells: item3 falls back to the placeholder, the wall
        // keeps nine children, and the 9202 label request is sent once.
        Send("App", "Callback_Query_Video_List", List(10, "f", "g"));
        Assert.Equal("f", Text(Wall + "item0/Text"));
        Assert.Equal("暂无视频", Text(Wall + "item3/Text"));
        Assert.Equal(9, Find(Wall).transform.childCount);
        Assert.Single(AndroidJavaClass.hostEvents, e => e.type == "9202");

        // An empty list is reported to the host as 9101 with a message, and the cells keep the
        // previous records.
        Send("App", "Callback_Query_Video_List", List(10));
        Assert.Equal(("9101", "Platform_Query_Video_List", "没有更多数据了。"), LastHostEvent);
        Assert.Equal("f", Text(Wall + "item0/Text"));
    }

    [Fact]
    public void LabelsFillSixCellsAndADwellAsksForPageOneWithTheLabel()
    {
        StartHall();
        Send("App", "Callback_Query_Video_List", Array("a"));
        // Two titles fill item0 and item1 of the six label cells; item2 stays blank and item4
        // keeps its fixed text.
        Send("App", "Callback_Query_Label_List", "[{\"title\":\"Sea\"},{\"title\":\"City\"}]");

        Assert.Equal(6, Find(Wall + "controll4/LabelWall").transform.childCount);
        Assert.Equal("City", Text(Labels + "item1/Text"));
        Assert.Equal("全部内容", Text(Labels + "item4/Text"));
        Assert.Equal("", Text(Labels + "item2/Text"));

        // A filled label asks for page 1 with its title as keyword, a blank label asks nothing,
        // and item4 asks for page 1 with an empty keyword.
        Dwell(Labels + "item1");
        Assert.Equal(Query(1, "City"), LastQuery);
        int asked = AndroidJavaClass.hostEvents.Count;
        Dwell(Labels + "item2");
        Assert.Equal(asked, AndroidJavaClass.hostEvents.Count);
        Dwell(Labels + "item4");
        Assert.Equal(Query(1), LastQuery);

        // Labels also arrive inside an object's list field; a shorter answer blanks the cells it
        // no longer covers.
        Send("App", "Callback_Query_Label_List", "{\"list\":[{\"title\":\"Moon\"}]}");
        Assert.Equal("Moon", Text(Labels + "item0/Text"));
        Assert.Equal("", Text(Labels + "item1/Text"));
    }

    [Fact]
    public void PagesAskForTheNextPreviousAndChosenPage()
    {
        // 24 records at 8 per page give three pages.
        StartStrip();

        Dwell(Strip + "NextButton");
        Assert.Equal(Query(2), LastQuery);
        Send("App", "Callback_Query_Video_List", List(24, "b"));
        Dwell(Strip + "PrevButton");
        Assert.Equal(Query(1), LastQuery);
        Send("App", "Callback_Query_Video_List", List(24, "a"));
        Dwell(Strip + "Page3");
        Assert.Equal(Query(3), LastQuery);
    }

    [Fact]
    public void PageStripLabelsAndEnlargesThePageJustLoaded()
    {
        string[] pages = { "Page1", "Page2", "Page3" };
        // Shows joins the labels of the visible page buttons; Enlarged takes the one visible
        // button scaled past 1.29, and Single fails if there is none or more than one.
        string Shows() => string.Join(",", pages.Where(p => Shown(Strip + p)).Select(p => Text(Strip + p)));
        string Enlarged() => Text(Strip + pages.Single(p => Shown(Strip + p) && Scale(Strip + p) > 1.29f));

        StartStrip();
        Wait(0.3);
        Assert.Equal(("1,2,3", "1"), (Shows(), Enlarged()));

        Dwell(Strip + "NextButton");
        Send("App", "Callback_Query_Video_List", List(24, "b"));
        Wait(0.3);
        Assert.Equal(("1,2,3", "2"), (Shows(), Enlarged()));

        Dwell(Strip + "NextButton");
        Send("App", "Callback_Query_Video_List", List(24, "c"));
        Wait(0.3);
        // On page 3 of 3 the strip shows only 2 and 3, with 3 enlarged.
        Assert.Equal(("2,3", "3"), (Shows(), Enlarged()));

        // Past the last page the strip stays on the last one.
        Dwell(Strip + "NextButton");
        Wait(0.3);
        Assert.Equal(("2,3", "3"), (Shows(), Enlarged()));

        // One page of records: a single button.
        Send("App", "Callback_Query_Video_List", List(5, "a"));
        Assert.Equal("1", Shows());

        // Back to three pages on page 1: the last button shows again.
        Send("App", "Callback_Query_Label_List", "[{\"title\":\"Sea\"}]");
        // Dwelling the label resets paging to page 1 before the 24-record answer arrives.
        Dwell(Labels + "item0");
        Send("App", "Callback_Query_Video_List", List(24, "a"));
        Assert.Equal("1,2,3", Shows());
    }

    [Fact]
    public void PrevOnTheFirstPageKeepsTheStripOnPageOne()
    {
        StartStrip();
        Dwell(Strip + "PrevButton");
        Wait(0.3);

        Assert.Equal("1", Text(Strip + "Page1"));
        Assert.True(Scale(Strip + "Page1") > 1.29f);
    }

    [Fact]
    public void OnlineAndLocalEachRememberTheirPage()
    {
        StartHall();
        Dwell("UILayer/SplashPanel/SplashButton");
        // 40 records give five pages; no answers follow, so each Next advances from the page last
        // asked for.
        Send("App", "Callback_Query_Video_List", List(40, "a"));
        Dwell(Strip + "NextButton");
        Dwell(Strip + "NextButton");
        Assert.Equal(Query(3), LastQuery);

        // Switching to local asks for type 9203 from page 1 and sets the Local button's normal
        // colour red channel to 0.2.
        Dwell("UILayer/ToolbarPanel/LocalButton");
        Assert.Equal(Query(1, type: "9203"), LastQuery);
        Assert.Equal(0.2f, Find("UILayer/ToolbarPanel/LocalButton").GetComponent<UnityEngine.UI.Button>().colors.normalColor.r);
        Dwell(Strip + "NextButton");
        Assert.Equal(Query(2, type: "9203"), LastQuery);

        // Back online resumes at page 3, and dwelling Online again while already online sends
        // nothing.
        Dwell("UILayer/ToolbarPanel/OnlineButton");
        Assert.Equal(Query(3), LastQuery);
        int asked = AndroidJavaClass.hostEvents.Count;
        Dwell("UILayer/ToolbarPanel/OnlineButton");
        Assert.Equal(asked, AndroidJavaClass.hostEvents.Count);

        Dwell("UILayer/ToolbarPanel/LocalButton");
        Assert.Equal(Query(2, type: "9203"), LastQuery);
    }

    [Fact]
    public void ThumbnailThatCannotBeReadIsLoggedAndKeepsTheOldTexture()
    {
        StartHall();
        Send("App", "Callback_Query_Video_List", Array("a"));
        // The second answer points item0 at a thumbnail file that cannot be read.
        Send("App", "Callback_Query_Video_List",
            "{\"recordCount\":1,\"list\":[{\"id\":\"1\",\"name\":\"x\",\"thumb\":\"file:///nowhere/x.png\",\"src2k\":\"\"}]}");

        Assert.Equal("x", Text(Wall + "item0/Text"));
        Assert.Equal(Thumb("a"), Texture(Wall + "item0/Image"));
        Assert.Contains(Lines, l => l.StartsWith("on load error: source path=file:///nowhere/x.png"));
    }

    [Fact]
    public void DwellCutShortPressesNothingAndResetsProgressAndSize()
    {
        StartHall();
        Send("App", "Callback_Query_Video_List", Array("a"));
        string image = Wall + "item0/Image";
        Enter(image);
        // After 1.1 s, the Enter frame plus ten, the image is scaled up and its progress is about
        // half.
        Wait(1);
        AppTeleportImpl teleport = Find(image).GetComponent<AppTeleportImpl>();
        Assert.True(Scale(image) > 1.1f);
        Assert.InRange(teleport.progressBar.material.GetFloat("_Progress"), 0.4f, 0.6f);

        // Leaving early and then waiting a full dwell must not fire it: progress drops to 0, scale
        // to 1, nothing is loaded and the wall stays.
        Exit(image);
        Wait(2.1);
        Assert.Equal(0, teleport.progressBar.material.GetFloat("_Progress"));
        Assert.Equal(1, Scale(image));
        Assert.DoesNotContain(Lines, l => l.StartsWith("media: load"));
        Assert.True(Shown(Wall));
    }
}
