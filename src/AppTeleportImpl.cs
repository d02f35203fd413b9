/*
 * Turns an object into a gaze button that fires after a dwell. Pointer enter and exit events from
 * an EventTrigger become OnGazeEnter and OnGazeExit. Entering fades in a progress bar and fills
 * its "_Progress" value over two seconds, calling gazeEnter only when the fill completes, while
 * leaving kills the fill and resets it. Subclasses fill in prepareContent and override the gaze
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppTeleportImpl : AbsTeleport
{

    [SerializeField][SetProperty("content")]
    private string mContent;
    private Button mButton;
    //定义事件触发类
    private EventTrigger mEventTrigger;



    public string content
    {
        get
        {
            return mContent;
        }
        set
        {
            mContent = value;
        }
    }

    /// <summary>
    /// The base start runs first; then the button and triggers are set up, and prepareContent runs
    /// last.
    /// </summary>
    public override void _onStart()
    {
        base._onStart();

        prepareButton();
        prepareContent();
    }
    public virtual void prepareContent()
    {

    }
    private void prepareButton()
    {
        // Reuses an existing Button and adds one only when none is present.
        if (mButton == null)
        {
            mButton = gameObject.GetComponent<Button>();
            if (mButton == null)
            {
                mButton = gameObject.AddComponent<Button>();
            }

        }

        // The null check adds the trigger and its two entries only once per instance.
        if (mEventTrigger == null)
        {
            mEventTrigger = gameObject.AddComponent<EventTrigger>();
            mEventTrigger.triggers = new List<EventTrigger.Entry>();
            mEventTrigger.triggers.Add(prepareTriggerEvent(0));
            mEventTrigger.triggers.Add(prepareTriggerEvent(1));
        }
    }

    public override void OnGazeEnter()
    {
        base.OnGazeEnter();
        progressBar.material.DOFade(1, 0.5f);
        // Fill time sets the dwell: gazeEnter runs only if the gaze stays for the full 2 seconds.
        progressBar.material.DOFloat(1,"_Progress",2f).OnComplete(gazeEnter);
    }
    public override void OnGazeExit()
    {
        base.OnGazeExit();

        // Kills the running fill tween before it completes, so leaving early never fires
        // gazeEnter. The fade-out starts after it, so it runs.
        progressBar.material.DOKill();
        progressBar.material.DOFade(0, 0.5f);
        // Resets the fill at once, so the next gaze starts from zero.
        progressBar.material.SetFloat("_Progress", 0);

    }

    /// <summary>
    /// Type 0 builds a PointerEnter entry; any other value builds a PointerExit entry.
    /// </summary>
    private EventTrigger.Entry prepareTriggerEvent(int type)
    {
        EventTrigger.Entry t = new EventTrigger.Entry();


        t.callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> act;
        if (type == 0)
        {
            t.eventID = EventTriggerType.PointerEnter;
            act = DelegateOnPointerEnter;
        }
        else {
            t.eventID = EventTriggerType.PointerExit;
            act = DelegateOnPointerExit;
        }
        t.callback.AddListener(act);
        return t;
    }


    public void DelegateOnPointerEnter(BaseEventData baseData)
    {
        OnGazeEnter();
    }
    public void DelegateOnPointerExit(BaseEventData baseData)
    {
        OnGazeExit();

    }
}
