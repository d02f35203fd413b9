/*
 * Drives the panel shown after playback: a background image and tiles for the next and previous
 * videos. Start subscribes to App.Instance.OnLoad and OnDestroy removes the handler. A
 * next/prev-video event fills both tiles from the JSON answer. Gazing a tile starts its video, or
 * shows a toast when its URL is empty. Setting content parses the JSON and loads its thumb into
 * the background.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class PlayEndPanelController : MonoBehaviour {

    public GridLayoutGroup mGridLayout;
    private bool isInit = false;
    public GameObject background;

    private JsonData mContentData;

    [SetProperty("content")]
    [SerializeField]
    private string mContent;

    public string content
    {
        get { return mContent; }
        set
        {
            mContent = value;

            // Null or empty content only stores the string; the parsed data and the background
            // keep their earlier values.
            if (mContent != null && mContent.Length > 0)
            {
                mContentData = JsonMapper.ToObject(mContent);
                refreshBg((mContentData["thumb"]) + "");

            }
            else
            {
                
            }
         }
    }

    public JsonData contentData
    {
        get { return mContentData; }
    }



    

    // Use this for initialization
    void Start () {
        App.Instance.OnLoad += OnLoad;
    }
    void OnDestroy()
    {
        App.Instance.OnLoad -= OnLoad;
	}

    void Awake () {
        // Falls back to a scene object named BackgroundImage, which refreshBg expects to carry a
        // NetworkImage.
        if(background == null)
        {
            background = GameObject.Find("BackgroundImage");
        }
        
    }

    // Update is called once per frame
    void Update () {
	
	}

   public void refreshBg(string imagePath)
    {

        NetworkImage networkImage = this.background.GetComponent<NetworkImage>();
        networkImage.load(imagePath);
    }

    private void OnLoad(string eventType, string data)
    {
        if (CallbackHelper.EVENT_QUERY_NEXT_PREV_VIDEO.Equals(eventType))
        {
            // The answer must be a JSON object with next and prev entries. Each entry is
            // serialised back into its tile's content setter.
            JsonData jd = JsonMapper.ToObject(data);
            GameObject nextV = transform.Find("NextVideo").gameObject;
            VideoWallItem item = nextV.GetComponent<VideoWallItem>();
            item.content = jd["next"].ToJson();
            AppTeleportImpl tp = nextV.GetComponentInChildren<AppTeleportImpl>();
            // Every answer refills the same two items, so their handlers are added once.
            if (!isInit)
            {
                tp.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(OnStartPlayMovie);
            }

            GameObject prevV = transform.Find("PrevVideo").gameObject;
            item = prevV.GetComponent<VideoWallItem>();
            item.content = jd["prev"].ToJson();
            tp = prevV.GetComponentInChildren<AppTeleportImpl>();
            if (!isInit)
            {
                tp.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(OnStartPlayMovie);
            }
            isInit = true;
        }

    }


    void OnStartPlayMovie(GameObject target)
    {

        // The gaze target is a child of the tile, so the item is looked up among its parents.
        VideoWallItem item = target.GetComponentInParent<VideoWallItem>();
        if (item.videoUrl() == null|| item.videoUrl().Length == 0)
        {
            App.Instance.callbackHelper.Platform_Toast("视频连接为空");
        }
        else
        {
            App.Instance.currentVideoData = item.contentData;
            App.Instance.Callback_Play_Movie(item.videoUrl());
        }
        // Ends the gaze on the chosen item once it has been handled.
        EntryTeleport ts = target.GetComponent<EntryTeleport>();
        ts.OnGazeExit();
    }
}
