/*
 * RawImage that loads its texture from a URL. Setting either uri or content starts a new download
 * of the current uri, and the downloaded texture is applied when it arrives. isSetNativeSize
 * optionally resizes the image to the texture.
 */
using UnityEngine;
using IxneNor;
using UnityEngine.UI;


public class NetworkImage : MonoBehaviour
{

    [SerializeField][SetProperty("content")]
    private RawImage mRawImage;

    [SerializeField][SetProperty("uri")]
    private string mUri;

    public bool isSetNativeSize = false;

    public RawImage content
    {
        get
        {
            return mRawImage;
        }
        set
        {
            mRawImage = value;

            // Setting the target image also restarts loading of the current uri.
            load(uri);

        }
    }

    public string uri
    {
        get
        {
            return mUri;
        }
        set
        {
            mUri = value;

            // Each assignment starts a new download; when several overlap, the one that finishes
            // last sets the texture.
            load(uri);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        if (mRawImage == null)
        {
            // Going through the content setter means a serialized uri starts loading already in
            // Awake.
            content = gameObject.AddComponent<RawImage>();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void load(string url)
    {
        // Null or empty URLs start nothing.
        if (url != null)
        {
            if (url.Length > 0)
            {
                StartCoroutine(Utils.loadImage(url, _onLoadImage));
            }
        }
    }
    private void _onLoadImage(Texture2D result)
    {
        content.texture = result;
        if (isSetNativeSize) {
            content.SetNativeSize();
        }
    }
}
