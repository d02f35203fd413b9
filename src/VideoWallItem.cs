/*
 * Shows one video's JSON as a tile. Setting content parses it, loads the thumb into the image's
 * NetworkImage, shows the name as the title and reveals the Icon child. videoUrl and titleStr read
 * src2k and name from the parsed data. The titleText, imageLoader and icon getters find their
 * objects on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class VideoWallItem : MonoBehaviour {

    private JsonData mContentData;


	[SetProperty("content")]
    [SerializeField]
    private string mContent;


    public GameObject image;
    private NetworkImage mImageLoader;


    private Text mTitleText;


    private GameObject mIcon;
    public string content
    {
        get { return mContent; }
        set {
            mContent = value;
            // Null or empty content clears the parsed data, shows the default thumbnail, a placeholder
            // title and hides the icon.
            if (mContent != null && mContent.Length > 0)
            {
                mContentData = JsonMapper.ToObject(mContent);
                
                // The Icon child is needed in both branches, since icon is used without a null
                // check.
                if (imageLoader != null)
                {
                    imageLoader.load(mContentData["thumb"] + "");
                }
                if (titleText != null)
                {
                    titleText.text = titleStr();

                }
                icon.SetActive(true);
            }
            else
            {
                mContentData = null;
                if (imageLoader != null)
                {
                    Texture texture = Resources.Load("Ixnenor/Drawable/ic_video_wall_default") as Texture;
                    imageLoader.content.texture =texture;
                }
                if (titleText != null)
                {
                    titleText.text = "暂无视频";

                }
                icon.SetActive(false);
            }
        }
    }
    public JsonData contentData
    {
        get { return mContentData; }
    }

    public string videoUrl()
    {
        // Null while no content is set; otherwise the "src2k" value.
        return mContentData == null ? null : mContentData["src2k"].ToString();

    }
    public string titleStr()
    {
        // Returns an empty string when no content is set.
        return mContentData == null ? string.Empty : mContentData["name"].ToString();
    }
    // Use this for initialization
    void Start () {
	
	}
	void Awake () {
	
	}
    public Text titleText
    {
        get
        {

            if (mTitleText == null)
            {
                // Caches the first Text found on this object or its children, so the title label
                // must come before any other Text.
                mTitleText = gameObject.GetComponentInChildren<Text>();
            }
            return mTitleText;

        }
    }
    public NetworkImage imageLoader
    {
        get {

			// Looks up the NetworkImage on every access and adds one if it is missing. With no
			// image set, it returns the last loader found, or null.
			if (image != null) {
				mImageLoader = image.GetComponent<NetworkImage>();
				if(mImageLoader == null)
				{
                    mImageLoader = image.AddComponent<NetworkImage>();
                }
			}

            return mImageLoader;
        }
    }
    public GameObject icon
    {
        get {
            if (mIcon == null)
            {
                // Found once by name among the children, then cached.
                mIcon = gameObject.transform.FindChild("Icon").gameObject;
            }
            return mIcon;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
