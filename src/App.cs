/*
 * Drives the main VR video scene by switching UI panels between splash, video wall, playback and
 * play-end states, and by sending queries to the native platform through callbackHelper. Replies
 * come back into the Callback_* methods, which parse the JSON and pass it on to subscribers of
 * OnLoad. The video list is paged: page, the keyword and isLocal together decide what
 * queryVideoList asks for. Callback_Query_Video_List then pushes the page count back to the wall's
 * pagination strip. Panels, the movie player and the Cardboard component are found by fixed child
 * names on first use and then cached, and Instance gives other components one shared App to
 * subscribe to.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using LitJson;
using DG.Tweening;
public class App : MonoBehaviour {

    /// <summary>
    /// Set to 0 by Callback_init when the init data names a video, and to 1 when it is empty.
    /// </summary>
    private int mMode;
    /// <summary>
    /// Becomes true on the first queryVideoList call, after which returnToHall no longer reloads
    /// the first page.
    /// </summary>
    private bool mIsInitVideoListData = false;

    public delegate void D_OnLoad(string eventType, string data);
    /// <summary>
    /// Multicast hook that receives each platform reply as an event code from CallbackHelper plus
    /// the raw JSON string.
    /// </summary>
    public D_OnLoad OnLoad;

    private bool isPause, isFocus;
    /// <summary>
    /// 1-based page of the video list; queryNextVideoList and queryPrevVideoList step it before
    /// querying.
    /// </summary>
    public int page = 0;
    public JsonData currentVideoData;
    /// <summary>
    /// Remember the last page of the source that was just left, so switching back with isLocal
    /// returns to it.
    /// </summary>
    private int cacheOnlinePage = 0, cacheLocalPage = 0;
    //0 在线视频模式 1 本地视频模式
    private bool mIsLocal = false;

    public bool isLocal {
        get
        {
            return mIsLocal;
        }
        set
        {
            // mIsLocal is assigned before the query below, so queryVideoList already routes to the
            // new source.
            bool isChanged = mIsLocal != value;
            mIsLocal = value;


            if (isChanged)
            {
                if (value)
                {
                    cacheOnlinePage = page;
                }
                else
                {
                    cacheLocalPage = page;
                }
                // Example: while on online page 3, switching to local stores 3, restores local
                // page 0 and bumps it to 1. Switching back then stores 1 and restores 3.
                page = value ? cacheLocalPage : cacheOnlinePage;
                if (page == 0)
                {
                    page = 1;
                }
                // Passing the stored keyword keeps the current filter across the switch.
                queryVideoList(page, queryVideoListKeyword);

            }
        }
    }
    /// <summary>
    /// Sent as the page size in every list query and used to turn recordCount into a page count.
    /// </summary>
    private int pageSize = 8;

    /// <summary>
    /// Current filter; a null keyword in the query methods keeps it, and an empty string clears it.
    /// </summary>
    private string queryVideoListKeyword = string.Empty;
    public CallbackHelper callbackHelper;

    // ------------------------- system need--------------------
    public GameObject UILayer;

    private GameObject mUISplashPanel,
        mUIVideoControllerPanel,
        mUIVideoPlayEndPanel,
        mUIVideoListWallPanel,
        mUIVideoListStatusToolbarPanel;

    public GameObject mRoot;
    public GameObject cardboardMainLayer;

    // ------------------------- system need--------------------

    private Cardboard mCardboard;

    /// <summary>
    /// Cached result of the Instance lookup.
    /// </summary>
    private static App mInstance;
    public static App Instance {
        get {
            // Reuses an App already in the scene, and only creates a new "AppInstance" object with
            // an App when none exists.
            if (mInstance == null) {
                mInstance = FindObjectOfType<App>();
                if (mInstance == null) {
                    var go = new GameObject("AppInstance");
                    mInstance = go.AddComponent<App>();
                }
            }
            return mInstance;
        }
    }
    public VideoPlayerController mMoviePlayerController;
    public GameObject moviePlayerLayer;

    /// <summary>
    /// Handler for the player's first-frame event, subscribed in Start.
    /// </summary>
    public void onVideoFirstFrameReady()
    {
        fadeVideoPlayer(true);
    }
    public void fadeVideoPlayer(bool fadeIn)
    {

        Material m = moviePlayer.GetComponent<Renderer>().material; 
        // Only a fade-out changes anything: it drops the sphere material's texture.
        if (!fadeIn)
        {
            m.mainTexture = null;
        }
    }
    void Start()
    {
        Debug.Log("App start!");
        // Reaching moviePlayerCtrl here resolves moviePlayer from mRoot, so mRoot must be assigned
        // before Start.
        moviePlayerCtrl.OnVideoFirstFrameReady += onVideoFirstFrameReady;
    }

    void Timer()
    {
        // Goes back to the splash scene; the argument is not used by that callback.
        Callback_Return_Splash(string.Empty);
    }


    public VideoPlayerController moviePlayerController
    {
        get
        {
            if (mMoviePlayerController == null)
            {
                // Looks for the controller on the App's own GameObject.
                mMoviePlayerController = gameObject.GetComponent<VideoPlayerController>();
            }
            return mMoviePlayerController;
        }
    }
    private MediaPlayerCtrl mMoviePlayerCtrl;
    public MediaPlayerCtrl moviePlayerCtrl {
        get {
            // Resolves only once moviePlayer exists; until then this returns null.
            if (mMoviePlayerCtrl == null && moviePlayer != null)
            {
                 mMoviePlayerCtrl = moviePlayer.GetComponent<MediaPlayerCtrl>();
            }
            return mMoviePlayerCtrl;
        }
    }
    private GameObject mMoviePlayer;
    public GameObject moviePlayer
    {
        get
        {
                if (mMoviePlayer == null)
                {
                    // Fixed path under mRoot to the sphere that the video is rendered on.
                    mMoviePlayer = mRoot.transform.Find("MediaLayer/SphereMediaPlayer").gameObject;
                }
            return mMoviePlayer;
        }
    }

    // ------------------------- system need--------------------

    public GameObject UILayer_SplashPanel
    {
        get
        {
            // Each UILayer_* getter finds its panel by child name under UILayer on first use and
            // caches it.
            if (mUISplashPanel == null)
            {
                mUISplashPanel = UILayer.transform.Find("SplashPanel").gameObject;
            }
            return mUISplashPanel;
        }
    }
    public GameObject UILayer_VideoControlPanel
    {
        get
        {
            if (mUIVideoControllerPanel == null)
            {
                mUIVideoControllerPanel = UILayer.transform.Find("ControlPanel").gameObject;
            }
            return mUIVideoControllerPanel;
        }
    }

    public GameObject UILayer_VideoPlayEndPanel
    {
        get
        {
            if (mUIVideoPlayEndPanel == null)
            {
                mUIVideoPlayEndPanel = UILayer.transform.Find("PlayEndPanel").gameObject;
            }
            return mUIVideoPlayEndPanel;
        }
    }
    public GameObject UILayer_VideoListWallPanel
    {
        get
        {
            if (mUIVideoListWallPanel == null)
            {
                mUIVideoListWallPanel = UILayer.transform.Find("VideoListWallPanel").gameObject;
            }
            return mUIVideoListWallPanel;
        }
    }
    public GameObject UILayer_VideoListToolbarPanel
    {
        get
        {
            if (mUIVideoListStatusToolbarPanel == null)
            {
                mUIVideoListStatusToolbarPanel = UILayer.transform.Find("ToolbarPanel").gameObject;
            }
            return mUIVideoListStatusToolbarPanel;
        }
    }
    public GameObject UILayer_VideoControlPanelPlayButton
    {
        get
        {
            // Looked up again on every access rather than cached.
            return UILayer_VideoControlPanel.transform.Find("PlayButton").gameObject;
        }
    }


        public Cardboard cardboard
    {
        get
        {
            if (mCardboard == null)
            {
                // Cardboard is taken from cardboardMainLayer, which must be assigned in the scene.
                mCardboard = cardboardMainLayer.GetComponent<Cardboard>();
            }
            return mCardboard;
        }
    }


    public string filepath = "";
    public string sdpath = "";
    /// <summary>
    /// Sets the base paths before any callback can use them.
    /// </summary>
    void Awake()
    {
        // Android APK asset URL form: the archive path followed by "!/assets/".
        filepath = "jar:file://" + Application.dataPath + "!/assets/";
        // Persistent data folder, with a trailing slash so file names can be appended.
        sdpath = Application.persistentDataPath + "/";
    }
    /// <summary>
    /// Entry point for the platform's init data: a JSON video record starts playback at once, while
    /// empty data opens the first-run list flow.
    /// </summary>
    public void Callback_init(string data)
    {
        if (data != null && data.Length > 0)
        {
            Debug.Log(data);
            JsonData d = JsonMapper.ToObject(data);
            // Reads the "src2k" field; when it is empty no playback starts, but the record is
            // still stored below.
            string path = d["src2k"].ToString();

            mMode = 0;

            if (path != null && path.Length > 0)
            {
                Callback_Play_Movie(path);
                // "vrMode" must hold text that bool.Parse accepts, such as "true" or "false".
                bool vr = bool.Parse(d["vrMode"].ToString());
                cardboard.VRModeEnabled = vr;

            }
            // Kept for playEnd, which hands it to the end panel and asks for the next and previous
            // videos.
            currentVideoData = d;
        }
        else {
            mMode = 1;

            Callback_Query_First_Run("true");
        }
    }
    public void Callback_Query_First_Run(string isFirstRun)
    {
        // Accepts only strings that bool.Parse understands, such as "true"; anything else throws.
        bool firstRunFlag = bool.Parse(isFirstRun);
        if (firstRunFlag)
        {
            if (moviePlayerLayer.activeSelf) {
                moviePlayerLayer.SetActive(false);
            }
            UILayer_VideoPlayEndPanel.SetActive(false);
            UILayer_VideoListWallPanel.SetActive(true);
            UILayer_VideoListToolbarPanel.SetActive(false);
            //首页
            UILayer_SplashPanel.SetActive(true);
            UILayer_VideoControlPanel.SetActive(false);
            
            // queryNextVideoList increments first, so resetting to 0 requests page 1.
            page = 0;
            queryNextVideoList(null);
        }
        else {
            // A returning user goes straight to the hall with VR mode on.
            cardboard.VRModeEnabled = true;
            Callback_Init_Hall();
        }
    }

    /// <summary>
    /// Shows the video wall and toolbar, hides the other panels and the player, and resets
    /// playback; the parameter is not read.
    /// </summary>
    public void returnToHall(bool ignoreReset)
    {
        if (moviePlayerLayer.activeSelf)
        {
            moviePlayerLayer.SetActive(false);
        }
        UILayer_VideoPlayEndPanel.SetActive(false);
        UILayer_VideoListWallPanel.SetActive(true);
        UILayer_VideoListToolbarPanel.SetActive(true);
        UILayer_SplashPanel.SetActive(false);
        UILayer_VideoControlPanel.SetActive(false);
        
        moviePlayerController.reset();

        // Loads page 1 only if no list query has been made yet, so returning from a video keeps
        // the page that was shown.
        if (!mIsInitVideoListData)
        {
            page = 0;
            queryNextVideoList(null);
        }
    }
    public void Callback_Init_Hall()
    {
        returnToHall(false);
    }

    /// <summary>
    /// Tweens target to a point dis units ahead of the head along its gaze, raised by y, with y
    /// clamped to at least 0.
    /// </summary>
    public void fixTargetPosWithHead(GameObject target, float dis, Vector3 targetDisplayScale, float y)
    {
        Transform head = cardboard.transform.Find("Head");

        Quaternion localRot = head.rotation;
        if (y < 0)
        {
            y = 0;
        }
        // The head's rotation turns the offset (0, y, dis), and only the head's z position is
        // added. Example: y 0, dis 100, head facing forward at z 0 gives (0, 0, 100).
        Vector3 targetPos = localRot * new Vector3(0, y, dis) + new Vector3(0, 0, head.position.z);

        // A zero targetDisplayScale leaves the scale alone; any other value makes the target grow
        // from 0.2 to that scale over one second.
        if (!Vector3.zero.Equals(targetDisplayScale))
        {
            target.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            target.transform.DOScale(targetDisplayScale, 1f);
        }


        target.transform.DOMove(targetPos, 1f);

        target.transform.LookAt(head);
        // Copies the head's world rotation into the target's local rotation, replacing what LookAt
        // set.
        target.transform.localRotation = localRot;
    }
    /// <summary>
    /// Called when a video finishes: shows only the end panel, places it in front of the viewer and
    /// requests neighbouring videos.
    /// </summary>
    public void playEnd()
    {
        UILayer_VideoPlayEndPanel.SetActive(true);
        UILayer_VideoListWallPanel.SetActive(false);
        UILayer_VideoListToolbarPanel.SetActive(false);
        UILayer_SplashPanel.SetActive(false);
        UILayer_VideoControlPanel.SetActive(false);

        fixTargetPosWithHead(UILayer_VideoPlayEndPanel,100, new Vector3(0.5f, 0.5f, 1f), 0);

        if (currentVideoData != null)
        {
           PlayEndPanelController controller = UILayer_VideoPlayEndPanel.GetComponent<PlayEndPanelController>();
            controller.content = currentVideoData.ToJson();
            Debug.Log("playEnd:"+ currentVideoData["id"]);
            // The reply arrives in Callback_Query_Video_Next_Prev and reaches listeners through
            // OnLoad.
            callbackHelper.Platform_Query_Video_Next_Prev(currentVideoData["id"].ToString());
        }
    }
    //query data
    public void queryVideoList(int specialPage,string keyword)
    {

        // A null keyword keeps the current filter.
        if (keyword != null)
        {
            if (!keyword.Equals(queryVideoListKeyword)) {
                queryVideoListKeyword = keyword;
            }
        }
        mIsInitVideoListData = true;
        // isLocal picks the platform query, so both sources use the same page, size and keyword.
        if (!isLocal)
        {
            callbackHelper.Platform_Query_Video_List(specialPage + string.Empty, pageSize + string.Empty, queryVideoListKeyword);
        }
        else
        {
            callbackHelper.Platform_Query_Video_List_Local(specialPage + string.Empty, pageSize + string.Empty, queryVideoListKeyword);
        }
    }
    public void queryNextVideoList(string keyword) {


        if (keyword != null)
        {
            if (!keyword.Equals(queryVideoListKeyword)) {
                queryVideoListKeyword = keyword;
            }
        }
        // Moves to the next page before querying; nothing here caps page at the page count.
        page++;
       
        queryVideoList(page, keyword);
    }
    public void queryPrevVideoList(string keyword)
    {
        if (keyword != null)
        {
            if (!keyword.Equals(queryVideoListKeyword)) {
                queryVideoListKeyword = keyword;
            }
        }
        // No lower bound is applied: from page 1 this sends page 0.
        page--;
        queryVideoList(page, keyword);
    }
    /// <summary>
    /// Goes through the shared Instance and replays the controller's currentUrl from the start.
    /// </summary>
    public void ReplayMovie() {
        Instance.moviePlayerController.reset();
        Instance.Callback_Play_Movie(Instance.moviePlayerController.currentUrl);
    }
    /// <summary>
    /// Switches the UI to playback: hides the list, splash and end panels, shows the control panel,
    /// activates the player layer and then starts the video.
    /// </summary>
    public void Callback_Play_Movie(string moviePath)
    {
        Debug.Log("<movie path>"+moviePath);
        Debug.Log("<sdcard path>" + sdpath);


        UILayer_VideoPlayEndPanel.SetActive(false);
        UILayer_VideoListWallPanel.SetActive(false);
        UILayer_VideoListToolbarPanel.SetActive(false);
        UILayer_SplashPanel.SetActive(false);

        UILayer_VideoControlPanel.SetActive(true);

        if (!moviePlayerLayer.activeSelf) {
            moviePlayerLayer.SetActive(true);
        }


        moviePlayerController.play(moviePath);
    }

    /// <summary>
    /// The next/previous reply is passed on unchanged; the parsed value is not used.
    /// </summary>
    public void Callback_Query_Video_Next_Prev(string data) {
        JsonData d = JsonMapper.ToObject(data);
        OnLoad(CallbackHelper.EVENT_QUERY_NEXT_PREV_VIDEO, data);

    }
    /// <summary>
    /// Updates the wall's pagination from recordCount, then passes the raw reply to OnLoad
    /// listeners.
    /// </summary>
    public void Callback_Query_Video_List(string data)
    {
        JsonData d = JsonMapper.ToObject(data);
        if (UILayer_VideoControlPanel != null)
        {
            VideoWallController controller = UILayer_VideoListWallPanel.GetComponent<VideoWallController>();
            if (controller != null) {
                if (controller.labelControl != null)
                {
                    float totalCount = float.Parse(d["recordCount"].ToString());
                    // Rounds up to whole pages, for example 17 records at 8 per page give
                    // ceil(2.125) = 3 pages.
                    int count = (int)Mathf.Ceil(totalCount / pageSize);
                    controller.labelControl.mPaginationController.totalCount = count;
                    // The strip counts pages from 0, while page counts from 1.
                    controller.labelControl.mPaginationController.setCurrentPageForce(page - 1, true);
                }
           }
        }
        OnLoad(CallbackHelper.EVENT_QUERY_VIDEO_LIST, data);
    }
    /// <summary>
    /// Logs the label list reply and passes it to OnLoad, where LabelWallController builds its
    /// grid.
    /// </summary>
    public void Callback_Query_Label_List(string data)
    {
        Debug.Log(data);
        JsonData d = JsonMapper.ToObject(data);

     
         OnLoad(CallbackHelper.EVENT_QUERY_LABEL_LIST,data);
    }


    /// <summary>
    /// Resets playback before loading the "SplashIOS" scene; the single load mode unloads the
    /// current scene.
    /// </summary>
    public void Callback_Return_Splash(string emptyValue)
    {
        Debug.Log("return splash screen start");
        moviePlayerController.reset();
        SceneManager.LoadScene("SplashIOS", LoadSceneMode.Single);
        Debug.Log("return splash screen");
    }

    // ERROR HANDLER
    public void Callback_Query_Failure(string data)
    {

    }
}
