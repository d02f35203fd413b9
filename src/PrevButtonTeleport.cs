/*
 * Gaze button that, after the base gaze handling, moves its PaginationController back one page.
 * PaginationController.Start adds it and sets context.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrevButtonTeleport : EntryTeleport {
    [SetProperty("context")]
    [SerializeField]
    public PaginationController mContext;
     public PaginationController context {
        get {
            return mContext;
        }
        set {
            mContext = value;
        }
    }

    public override void gazeEnter()
    { 
        base.gazeEnter();
        if (mContext != null)
        {
            mContext.prev();
        }
    }

    
}
