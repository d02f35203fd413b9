/*
 * Fills a grid with video tiles each time the app reports a video list. Awake ensures a
 * GridLayoutGroup exists and subscribes to App.Instance.OnLoad, and OnDestroy unsubscribes. The
 * first list creates nine children: a label group at index 4 and eight video tiles wired to
 * OnStartPlayMovie. Later lists reuse these children by index, so their order must stay as
 * created. Gazing a tile plays its video, or shows a toast when its URL is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class VideoWallController : MonoBehaviour {
    public GridLayoutGroup mGridLayout;
    private bool isInit = false;
    public LabelWallController labelControl;

    void Start()
    {
       

    }
    void Awake () {
        if (mGridLayout == null)
        {
            // Only a grid created here gets 380 by 230 cells, spacing of 22, and top and left
            // padding of 20.
            mGridLayout = gameObject.AddComponent<GridLayoutGroup>();
            mGridLayout.cellSize = new Vector2(380, 230);
            mGridLayout.spacing = new Vector2(22, 22);
            RectOffset padding = new RectOffset();
            padding.top = 20;
            padding.left = 20;
            mGridLayout.padding = padding;
        }
        App.Instance.OnLoad += new App.D_OnLoad(OnLoad);
    }
    void Update () {

    }
    private void OnLoad(string eventType, string data)
    {
        if (CallbackHelper.EVENT_QUERY_VIDEO_LIST.Equals(eventType))
        {
            if (data == null)
            {
                return;
            }

            JsonData jd = JsonMapper.ToObject(data);
            JsonData rData ;
            int pageCount =0;

            // The answer is either an object with recordCount and list, or a bare array of items.
            if (!jd.IsArray)
            {
                float cnt = float.Parse(jd["recordCount"].ToString()) ;
                rData = jd["list"];
                pageCount =(int)Mathf.Ceil(cnt / (8));
            }
            else
            {
                rData = jd;
            }

            if (rData.IsArray)
            {

                

                // An empty list leaves the grid as it was and only shows a toast.
                if (rData.Count == 0)
                {
                    App.Instance.callbackHelper.Platform_Toast("没有更多数据了。");
                    return;
                }
                int count = 0;
                // count advances only for video tiles, so the eight tiles take items 0 to 7 and
                // any later items are dropped. With three items, the last five tiles get null
                // content.
                for (int i = 0; i < 9; i++)
                {
                    if (i == 4 )
                    {
                        GameObject controlLabel = null;

                        // On the first pass the four tiles before it are already children, so the
                        // label group becomes child 4 and the label list is requested once.
                        if (i <= mGridLayout.transform.childCount)
                        {
                            if (!isInit)
                            {
                                controlLabel = Resources.Load<GameObject>("Ixnenor/Prefab/LabelGroup");
                                controlLabel = Instantiate(controlLabel);
                                controlLabel.transform.SetParent(mGridLayout.transform, false);
                                controlLabel.name = "controll" + i;
                                labelControl = controlLabel.GetComponentInChildren<LabelWallController>();
                                Debug.Log("totalPage:" + labelControl.mPaginationController.totalCount);
                                App.Instance.callbackHelper.Platform_Query_Label_List();
                                
                            }
                            else
                            {
                                controlLabel = mGridLayout.transform.GetChild(i).gameObject;
                            }
                        }else
                        {
                            controlLabel = mGridLayout.transform.GetChild(i).gameObject;
                        }
                        
                        
                        
                    }
                    else
                    {
                        GameObject go = null;
                        if (!isInit)
                        {
                            go = Instantiate(Resources.Load<GameObject>("Ixnenor/Prefab/VideoWallItem"));

                            go.transform.SetParent(mGridLayout.transform, false);
                            go.name = "item" + i;

                            AppTeleportImpl tp = go.GetComponentInChildren<AppTeleportImpl>();
                            // The gaze handler is wired only when a tile is created, so reuse
                            // never adds it twice.
                            tp.dOnGazeEnter += new AbsTeleport.D_OnGazeEnter(OnStartPlayMovie);
                        }else
                        {
                            go = mGridLayout.transform.GetChild(i).gameObject;
                        }
                        
                        VideoWallItem wm = go.GetComponent<VideoWallItem>();
                        // The image is set before content, since the content setter loads the
                        // thumbnail through it.
                        wm.image = go.transform.Find("Image").gameObject;

                        if (count <= rData.Count - 1)
                        {
                            JsonData d = rData[count];
                            wm.content = d.ToJson();
                        }
                        else
                        {
                            wm.content = null;
                        }

                        count++;
                    }
                }
                // Set only after a non-empty array pass, so an empty first answer creates nothing.
                isInit = true;
            }
        }
    }
    void OnDestroy()
    {
        App.Instance.OnLoad -= new App.D_OnLoad(OnLoad);
    }
    /// <summary>
    /// 视频播放回调
    /// </summary>
    /// <param name="target"></param>
    void OnStartPlayMovie(GameObject target)
    {
        Debug.Log(target.name);
        VideoWallItem item = target.GetComponentInParent<VideoWallItem>();
        Debug.Log(item.content);
        // The gaze ends before the URL check, so it ends even when only a toast follows.
        EntryTeleport ts = target.GetComponent<EntryTeleport>();
        ts.OnGazeExit();
        if (item.videoUrl()==null|| item.videoUrl().Length == 0)
        {
            App.Instance.callbackHelper.Platform_Toast("视频连接为空");
            return;
        }
        App.Instance.currentVideoData = item.contentData;
        App.Instance.Callback_Play_Movie(item.videoUrl());
    }
}
