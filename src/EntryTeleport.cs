/*
 * Gaze button that grows while looked at and shrinks back when the gaze leaves, on top of the
 * dwell behaviour it inherits.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
public class EntryTeleport : AppTeleportImpl
{
    Vector3 defaultSize;

    public Vector3 enterSize;
    public override void _onStart()
    {
        base._onStart();
        // Read after the base start, so the scale set in the scene becomes the resting size.
        defaultSize= transform.localScale;
        // A zero enterSize is treated as unset, and 0.2 is added per axis, for example (1,1,1)
        // becomes (1.2,1.2,1.2).
        if (enterSize.Equals(Vector3.zero)) {
            enterSize = defaultSize + new Vector3(0.2f, 0.2f, 0.2f);
        }
    }
    public override void gazeEnter()
    {
        base.gazeEnter();
    }

    public override void OnGazeEnter()
    {
        base.OnGazeEnter();
         transform.DOScale(enterSize, 1f);
    }
    public override void OnGazeExit()
    {
        base.OnGazeExit();
        transform.DOScale(defaultSize, 1f); 
    }
}
