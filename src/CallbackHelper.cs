/*
 * Bridges Unity to the native host by sending each request as three strings: an event code, an
 * owner name and a data payload. A static Java helper is called through Unity's current Android
 * activity. The Platform_* methods build those strings, including small JSON bodies for list
 * queries, and App's Callback_* methods handle the replies.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Runtime.InteropServices;
public class CallbackHelper : MonoBehaviour
{
    //--event_list--//

    public static string MSG_OUT_OF_RANGE = "8000";

    /// <summary>
    /// Event codes exchanged with the native side as strings; App uses the same constants to tag
    /// OnLoad events.
    /// </summary>
    public static string EVENT_START = "9000";
    public static string EVENT_PROGRESS = "9001";
    public static string EVENT_COMPLETE = "9002";
    public static string EVENT_FAILURE = "9003";
    public static string EVENT_READY = "9004";
    public static string EVENT_PAUSE = "9005";
    public static string EVENT_REMOVED = "9006";
    public static string EVENT_ADDED = "9007";
    public static string EVENT_INFO = "9008";
    public static string EVENT_WARNING = "9009";
    public static string EVENT_DIALOG = "9010";
    public static string EVENT_ERROR = "9011";

    public static string EVENT_RETURN = "9100";
    public static string EVENT_TOAST = "9101";
    public static string EVENT_QUERY_VIDEO_LIST = "9201";
    public static string EVENT_QUERY_LABEL_LIST = "9202";
    public static string EVENT_QUERY_VIDEO_LIST_LOCAL = "9203";
    public static string EVENT_QUERY_FIRST_RUN = "9204";
    public static string EVENT_QUERY_SET_FIRST_RUN = "9205";
    public static string EVENT_QUERY_NEXT_PREV_VIDEO = "9206";

    //----------------//
    bool isPause, isFocus;

    /// <summary>
    /// Clears the pause and focus flags each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }


    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        Debug.Log("callback helper: start");
        // Tells the native side that Unity has started, with owner "Start" and no data.
        Platform_EventHandler(EVENT_READY, "Start", null);

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Together with OnApplicationFocus: from cleared flags, a pause sets isPause, the next focus
    /// sets isFocus, and a focus after that clears both. The flags are only logged here.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause  " + isPause + " , " + isFocus);
        if (isPause)
        {
            isFocus = true;
        }

        isPause = true;
    }
    void OnApplicationFocus()
    {
        Debug.Log("OnApplicationFocus  " + isPause + "  " + isFocus);
        if (isFocus)
        {
            isPause = false;
            isFocus = false;
        }
        if (isPause)
        {
            isFocus = true;
        }
    }


    public void Platform_Toast(string content)
    {
        Platform_EventHandler(EVENT_TOAST, "Platform_Query_Video_List", content);
    }
    public void Platform_Query_Video_Next_Prev(string videoId)
    {
        Platform_EventHandler(EVENT_QUERY_NEXT_PREV_VIDEO, "Platform_Query_Video_Next_Prev", videoId);
    }
    /// <summary>
    /// Short form that always asks for pages of 8 items.
    /// </summary>
    public void Platform_Query_Video_List(string page,string keyword)
    {
        Platform_Query_Video_List(page, "8", keyword);
    }
    public void Platform_Query_Video_List(string page, string size, string keyword)
    {
        // Produces a JSON object of strings, for example {"page":"2","size":"8","keyword":""}.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("page", page);
        dict.Add("size", size);
        dict.Add("keyword", keyword);
        JsonData data = JsonMapper.ToJson(dict);
        Debug.Log(data.ToString());
        Platform_EventHandler(EVENT_QUERY_VIDEO_LIST, "Platform_Query_Video_List", data.ToString());
    }
    public void Platform_Query_Video_List_Local(string page, string size, string keyword)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("page", page);
        dict.Add("size", size);
        dict.Add("keyword", keyword);
        JsonData data = JsonMapper.ToJson(dict);
        Debug.Log(data.ToString());
        // Same body as the online query, but sent with the local-list event code.
        Platform_EventHandler(EVENT_QUERY_VIDEO_LIST_LOCAL, "Platform_Query_Video_List_Local", data.ToString());
    }
    public void Platform_Query_Label_List()
    {
         Platform_EventHandler(EVENT_QUERY_LABEL_LIST, "Platform_Query_Label_List",string.Empty);
    }
    public void Platform_Query_First_Run()
    {
        Platform_EventHandler(EVENT_QUERY_FIRST_RUN, "Platform_Query_First_Run", string.Empty);
    }
    public void Platform_Query_Set_First_run()
    {
        Debug.Log("set first run");
        // Sends "false" so that the native side stores that the first run is over.
        Platform_EventHandler(EVENT_QUERY_SET_FIRST_RUN, "Platform_Query_Set_First_Run", "false");
    }
    public void Platform_Return()
    {
        Platform_EventHandler(EVENT_RETURN, "Platform_Return", string.Empty);
    }
    /// <summary>
    /// Natively linked entry point with the same three strings; Platform_EventHandler as shown uses
    /// the Android bridge instead.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void Callback_Handler(string type, string owner, string data);
    /// <summary>
    /// Calls the helper's static Callback_Handler with the three strings plus the current activity,
    /// disposing each Java proxy when done.
    /// </summary>
    public void Platform_EventHandler(string type, string owner, string data)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {

            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                using (AndroidJavaClass cls_UnityHelper = new AndroidJavaClass("ixdavan.com.ixnenor.utils.UnityHelper"))
                {
                    cls_UnityHelper.CallStatic("Callback_Handler", type, owner, data, obj_Activity);
                }
            }
        }
    }
}
