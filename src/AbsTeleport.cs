using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the gaze buttons: pressing raises dOnGazeEnter with this object while the teleport is
/// interactable. Subclasses start the dwell in OnGazeEnter and show it on progressBar.
/// </summary>
public abstract class AbsTeleport : MonoBehaviour, ICardboardGazeResponder
{
    public delegate void D_OnGazeEnter(GameObject target);
    public D_OnGazeEnter dOnGazeEnter;

    public bool mInteractable = true;
    public RawImage progressBar;

    void Start()
    {
        _onStart();
    }

    /// <summary>
    /// A teleport added at run time has no progress bar assigned, so it gets a child holding one.
    /// </summary>
    public virtual void _onStart()
    {
        if (progressBar == null)
        {
            GameObject bar = new GameObject("ProgressBar");
            bar.transform.SetParent(transform, false);
            progressBar = bar.AddComponent<RawImage>();
        }
    }

    public virtual void gazeEnter()
    {
        if (mInteractable && dOnGazeEnter != null)
        {
            dOnGazeEnter(gameObject);
        }
    }

    public virtual void OnGazeEnter()
    {
    }

    public virtual void OnGazeExit()
    {
    }

    /// <summary>
    /// Cardboard's trigger presses at once, without waiting for the dwell.
    /// </summary>
    public void OnGazeTrigger()
    {
        gazeEnter();
    }
}
