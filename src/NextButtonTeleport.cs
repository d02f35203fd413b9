/*
 * Next-page gaze button: after the dwell completes it advances the linked pagination, and does
 * nothing when none is linked.
 */
using UnityEngine;

public class NextButtonTeleport : EntryTeleport
{
    [SerializeField][SetProperty("context")]
    public PaginationController mContext;

    public PaginationController context
    {
        get
        {
            return mContext;
        }
        set
        {
            mContext = value;
        }
    }
    public override void gazeEnter()
    {
        base.gazeEnter();
        if (mContext != null)
        {
            mContext.next();
        }
    }    
}
