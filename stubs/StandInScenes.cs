// Stand-in for the project's Unity scenes (SplashIOS, Main) and prefabs (VideoWallItem, LabelGroup,
// LabelItem), which are editor assets: builds their object trees and the references the editor saved.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class StandInScenes
{
    internal static GameObject Build(string scene)
    {
        switch (scene)
        {
            case "SplashIOS":
                GameObject splash = new GameObject("Splash");
                splash.AddComponent<IxneNorSplash>();
                return splash;
            case "Main":
                return BuildMain();
            default:
                // An unknown scene name throws here; Unity's LoadScene logs an error for a scene
                // it cannot load instead of throwing.
                throw new ArgumentException("no scene " + scene);
        }
    }

    internal static GameObject Prefab(string path)
    {
        switch (path)
        {
            case "Ixnenor/Prefab/VideoWallItem":
                return new GameObject("VideoWallItem", () => VideoWallItem("VideoWallItem"));
            case "Ixnenor/Prefab/LabelGroup":
                return new GameObject("LabelGroup", LabelGroup);
            case "Ixnenor/Prefab/LabelItem":
                return new GameObject("LabelItem", LabelItem);
            default:
                return null;
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject BuildMain()
    {
        GameObject appObject = new GameObject("App");
        App app = appObject.AddComponent<App>();
        appObject.AddComponent<VideoPlayerController>();
        app.callbackHelper = appObject.AddComponent<CallbackHelper>();

        app.cardboardMainLayer = new GameObject("Cardboard");
        app.cardboardMainLayer.AddComponent<Cardboard>();
        Child(app.cardboardMainLayer, "Head");

        app.mRoot = new GameObject("Root");
        app.moviePlayerLayer = Child(app.mRoot, "MediaLayer");
        GameObject sphere = Child(app.moviePlayerLayer, "SphereMediaPlayer");
        sphere.AddComponent<MediaPlayerCtrl>();
        sphere.AddComponent<Renderer>();

        app.UILayer = new GameObject("UILayer");
        Child(Child(app.UILayer, "SplashPanel"), "SplashButton").AddComponent<SplashButtonTeleport>();

        GameObject control = Child(app.UILayer, "ControlPanel");
        GameObject play = Child(control, "PlayButton");
        play.AddComponent<RawImage>();
        play.AddComponent<PlayButtonTeleport>();
        Child(control, "ReturnButton").AddComponent<ReturnTeleport>();

        GameObject end = Child(app.UILayer, "PlayEndPanel");
        end.AddComponent<PlayEndPanelController>();
        Child(end, "BackgroundImage").AddComponent<NetworkImage>();
        foreach (string name in new[] { "NextVideo", "PrevVideo" })
        {
            GameObject item = VideoWallItem(name);
            item.transform.SetParent(end.transform, false);
            item.GetComponent<VideoWallItem>().image = item.transform.Find("Image").gameObject;
        }
        Child(end, "ReplayButton").AddComponent<ReplayTeleport>();
        Child(end, "ReturnButton").AddComponent<ReturnTeleport>();

        Child(app.UILayer, "VideoListWallPanel").AddComponent<VideoWallController>();

        GameObject toolbar = Child(app.UILayer, "ToolbarPanel");
        GameObject[] group = { Child(toolbar, "OnlineButton"), Child(toolbar, "LocalButton") };
        foreach (GameObject button in group)
        {
            button.AddComponent<Button>();
            VideoListDtaStatusTeleport teleport = button.AddComponent<VideoListDtaStatusTeleport>();
            teleport.mStatus = button == group[1];
            teleport.mGroup = group;
        }
        return appObject;
    }

    static GameObject VideoWallItem(string name)
    {
        GameObject item = new GameObject(name);
        item.AddComponent<VideoWallItem>();
        Child(item, "Image").AddComponent<EntryTeleport>();
        Child(item, "Icon");
        Child(item, "Text").AddComponent<Text>();
        return item;
    }

    static GameObject LabelGroup()
    {
        GameObject group = new GameObject("LabelGroup");
        LabelWallController wall = Child(group, "LabelWall").AddComponent<LabelWallController>();
        GameObject strip = Child(group, "Pagination");
        wall.mPaginationController = strip.AddComponent<PaginationController>();
        wall.mPaginationController.pagination = Enumerable.Range(1, 3).Select(page =>
        {
            GameObject button = Child(strip, "Page" + page);
            button.AddComponent<Text>().text = page.ToString();
            return button;
        }).ToArray();
        wall.mPaginationController.prevButton = Child(strip, "PrevButton");
        wall.mPaginationController.nextButton = Child(strip, "NextButton");
        return group;
    }

    static GameObject LabelItem()
    {
        GameObject item = new GameObject("LabelItem");
        item.AddComponent<LabelWallItem>();
        item.AddComponent<AppTeleportImpl>();
        Child(item, "Text").AddComponent<Text>();
        return item;
    }
}
