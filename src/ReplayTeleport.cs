/*
 * Gazing replays the current movie, then ends this button's gaze.
 */
using UnityEngine;

public class ReplayTeleport : EntryTeleport {


	public override void gazeEnter()
	{
		base.gazeEnter();
		App.Instance.ReplayMovie ();
        OnGazeExit();
	}
}
