/*
 * Fills a six-cell grid of label buttons from the platform's label list and turns a completed gaze
 * on a label into a fresh filtered video query. Grid cells are created from a prefab on the first
 * list and reused afterwards. Cell 4 always carries the fixed title that means no filter, and the
 * other five cells take labels in order. Cells left without a label are cleared and made
 * non-interactable.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class LabelWallController : MonoBehaviour
{
    public GridLayoutGroup mGridLayout;
    public PaginationController mPaginationController;

    // Use this for initialization
    void Start()
    {
    }
    private bool isInit;
    void Awake() {
        // Subscribes through App.Instance in Awake; OnDestroy unsubscribes.
        App.Instance.OnLoad += OnLoad;
        // Builds a default grid only when none is assigned: cells of 125 by 79, 1-unit spacing,
        // filled row by row.
        if (mGridLayout == null)
        {
            //init the label grid
            mGridLayout = gameObject.AddComponent<GridLayoutGroup>();

            mGridLayout.cellSize = new Vector2(125, 79);
            mGridLayout.spacing = new Vector2(1, 1);

            RectOffset offset = new RectOffset();
            offset.top = 0;
            offset.left = 0;
            mGridLayout.padding = offset;

            mGridLayout.startAxis = GridLayoutGroup.Axis.Horizontal;


        }

    }
    // Update is called once per frame
    void Update()
    {
       
    }
    void OnDestroy()
    {
        App.Instance.OnLoad -= OnLoad;
    }
    void OnLoad(string eventType,string data)
    {
        // Ignores every OnLoad event except the label list.
        if (CallbackHelper.EVENT_QUERY_LABEL_LIST.Equals(eventType)) {
            JsonData d = null;

            if(data != null)
            {
                d = JsonMapper.ToObject(data);
                // Accepts either a bare array or an object whose "list" field holds the array.
                if (!d.IsArray)
                {
                    d = d["list"];
                }
                if (d.IsArray)
                {
                    // j counts labels used and skips cell 4, so cells 0-3 get labels 0-3 and cell
                    // 5 gets label 4. Example: with 3 labels, cells 3 and 5 end up empty and
                    // disabled.
                    int j = 0;
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject go=null;
                        AppTeleportImpl ati=null;
                        // The first list creates the cells; later lists rewrite the same children
                        // by index.
                        if (!isInit)
                        {

                            go = Instantiate(Resources.Load<GameObject>("Ixnenor/Prefab/LabelItem"));
  
                            go.name = "item" + i;
                            go.transform.SetParent(mGridLayout.transform, false);
                            ati = go.GetComponent<AppTeleportImpl>();
                            // Subscribed only when the cell is created, so each cell triggers
                            // OnGazeEnter once per completed gaze.
                            ati.dOnGazeEnter += OnGazeEnter;
                      }else{
                          go = mGridLayout.transform.GetChild(i).gameObject;
                      }

                      LabelWallItem lwi = go.GetComponent<LabelWallItem>();
                      if (i == 4)
                      {
                          lwi.content = "{\"title\":\"全部内容\"}";
                      }
                      else
                      {
                          ati = go.GetComponent<AppTeleportImpl>();
                          if (j < d.Count)
                          {
                              JsonData itemContent = d[j];
                              lwi.content = itemContent.ToJson();
                              ati.mInteractable = true;
                          }
                          else
                          {
                              lwi.content = "{\"title\":\"\"}";
                              ati.mInteractable = false;
                          }
                          j++;
                      }
                    }
                    // Set only after a list that parses as an array, so non-array data leaves the
                    // grid unbuilt.
                    isInit = true;
                }
            }
        }
    }
    /// <summary>
    /// Applies the label's title as the keyword, with the fixed "全部内容" title mapping to an empty
    /// keyword that clears the filter.
    /// </summary>
    private void OnGazeEnter(GameObject target) {
        LabelWallItem  lwt = target.GetComponent<LabelWallItem>();
        if (lwt.content != null)
        {
            if (lwt.content.Length > 0)
            {
                  mPaginationController.currentKeyword = lwt.title.Equals("全部内容") ? string.Empty : lwt.title;
                  // Reset to 0 because queryNextVideoList increments it, so the query asks for
                  // page 1.
                  App.Instance.page = 0;
                  App.Instance.queryNextVideoList(mPaginationController.currentKeyword);
            }
        }
    }
}
