/*
 * Controls video playback through App.Instance.moviePlayerCtrl with two flags: isReady, set when
 * the player raises OnReady, and isPlay. While the player is not ready, play loads a URL. Once it
 * is ready, play toggles between play and pause, swapping the play-button icon each time. OnEnd
 * clears both flags and calls App.Instance.playEnd, replay seeks to 0 and plays, and reset unloads
 * the player. Start subscribes to the buttons and player events, and OnDestroy removes the
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 *  视频窗口的控制面板
 *  开始播放/停止播放
 */
public class VideoPlayerController : MonoBehaviour {
    private bool isPlay = false;
    private bool isReady = false;

    [SetProperty("currentUrl")]
    [SerializeField]
    private string mCurrentUrl;
    public string currentUrl
    {
        get { return mCurrentUrl; }
        set { mCurrentUrl = value; }
    }

    public GameObject playButton;
    public GameObject returnButton;
    public GameObject replayButton;

    private AppTeleportImpl playTeleport;
    private AppTeleportImpl returnTeleport;
    private AppTeleportImpl replayTeleport;
    void Start () {
        // Each assigned button must already carry an AppTeleportImpl; none is added here.
        if (playButton != null)
        {
           playTeleport = playButton.GetComponent<AppTeleportImpl>();
            playTeleport.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(onPlay);
        }
        if (replayButton != null)
        {
            replayTeleport = replayButton.GetComponent<AppTeleportImpl>();
            replayTeleport.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(onReplay);
        }
        App.Instance.moviePlayerCtrl.OnReady += new MediaPlayerCtrl.VideoReady(onReady);
        App.Instance.moviePlayerCtrl.OnEnd += new MediaPlayerCtrl.VideoEnd(onEnd);
        
    }

    private void Timer()
    {
        onEnd();
    }
        // Update is called once per frame
    void Update () {
	
	}

    void OnDestroy()
    {
        if (playTeleport != null)
        {
            playTeleport.dOnGazeEnter -= new AbsTeleport.D_OnGazeEnter(onPlay);
        }
        if (returnTeleport != null)
        {
            returnTeleport.dOnGazeEnter -= new AbsTeleport.D_OnGazeEnter(onReturn);
        }
        if (replayTeleport != null)
        {
            replayTeleport.dOnGazeEnter -= new AbsTeleport.D_OnGazeEnter(onReplay);
        }
        // A new delegate over the same method removes the earlier subscription, since delegates
        // compare equal by target and method.
        App.Instance.moviePlayerCtrl.OnReady -= new MediaPlayerCtrl.VideoReady(onReady);
        App.Instance.moviePlayerCtrl.OnEnd -= new MediaPlayerCtrl.VideoEnd(onEnd);
    }
    public void reset()
    {
        this.isPlay = false;
        this.isReady = false;
        App.Instance.moviePlayerCtrl.UnLoad();
        App.Instance.fadeVideoPlayer(false);

    }
    /// <summary>
    /// 播放服务器视频
    /// </summary>
    /// <param name="url"></param>
    public bool play(string url)
    {
        Debug.Log("isReady:" + isReady +",isPlay:" + isPlay+",url:" +url);
        RawImage image = App.Instance.UILayer_VideoControlPanelPlayButton.GetComponent<RawImage>();
        //如果准备好了
        if (isReady)
        {
           
            // The first call after OnReady pauses, because the load path below has already set
            // isPlay to true.
            if (!isPlay)
            {
                isPlay = true;
                App.Instance.moviePlayerCtrl.Play();
                image.texture = Resources.Load("Ixnenor/Drawable/ic_pause") as Texture;
            }
            else
            {
                isPlay = false;
                App.Instance.moviePlayerCtrl.Pause();
                image.texture = Resources.Load("Ixnenor/Drawable/ic_play") as Texture;
            }
        }else if(url != null && url.Length > 0)
        {
            bool isReplay =mCurrentUrl.Equals(url);
            mCurrentUrl = url;
            bool isHttp = url.StartsWith("http://") || url.StartsWith("https://");
            if (!isHttp && !url.StartsWith("file://"))
            {
                url = "file://" + url;
            }
            Debug.Log("url:"+url);
            // Until OnReady fires, every call with a URL loads it again.
            isPlay = true;
            App.Instance.moviePlayerCtrl.Load(url);

            image.texture = Resources.Load("Ixnenor/Drawable/ic_pause") as Texture;
        }else {
            Debug.Log("url 为空");
        }
        // With no URL and no ready player, isPlay is returned unchanged.
        return isPlay;
    }
    private void onReady()
    {
        // From here on, play toggles instead of loading.
        this.isReady = true;
    }
    /// <summary>
    /// 开始播放视频
    /// </summary>
    private void onPlay(GameObject target)
    {

        play(mCurrentUrl);
        Debug.Log(mCurrentUrl);
    }

    /// <summary>
    /// 播放完毕
    /// </summary>
    private void onEnd()
    {
        // Clearing isReady makes the next play call load the URL again.
        isPlay = false;
        isReady = false;
        App.Instance.playEnd();

    }

    /// <summary>
    /// 退出播放
    /// </summary>
    private void onReturn(GameObject target)
    {
        Debug.Log("onReturn");
    }

    /// <summary>
    /// 重新播放视频
    /// </summary>
    private void onReplay(GameObject target)
    {
        // Forcing isReady makes play toggle rather than reload. Clearing isPlay makes that toggle
        // start playback from 0, also while the video is playing.
        this.isReady = true;
        this.isPlay = false;
        App.Instance.moviePlayerCtrl.SeekTo(0);
        this.play(this.mCurrentUrl);
    }
}
