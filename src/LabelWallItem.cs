/*
 * Holds one label's JSON and shows its "title" field in a child Text; the title is also exposed
 * for use as a search keyword.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class LabelWallItem : MonoBehaviour
{

    private JsonData mContentData;

    [SetProperty("content")][SerializeField]
    private string mContent;

    private GameObject mText;
    private Text mTextContent;

    public string content
    {
        get
        {
            return mContent;
        }
        set
        {
            mContent = value;
            // Null or empty content is stored but not parsed, so the previous parsed data and text
            // stay.
            if (mContent != null)
            {
                if (mContent.Length > 0)
                {
                    mContentData = JsonMapper.ToObject(mContent);

                }
            }

            // The text updates only after Awake has found the Text child.
            if (mTextContent != null && mContentData != null)
            {
                //update content;
                mTextContent.text = mContentData["title"].ToString();

            }
        }
    }

    public string title 
    {
        get {
            // Empty until some content has been parsed.
            return mContentData==null?string.Empty: mContentData["title"].ToString();
        }
    }

    void Awake()
    {
        // Requires a child named "Text" carrying a Text component.
        mText = transform.Find("Text").gameObject;
        mTextContent = mText.GetComponent<Text>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
