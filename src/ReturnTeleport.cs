/*
 * In VR mode gazing ends the gaze and returns to the hall; otherwise it calls the platform's
 * return.
 */
using UnityEngine;

public class ReturnTeleport : EntryTeleport {
	public override void gazeEnter()
	{
		base.gazeEnter();
        if (App.Instance.cardboard.VRModeEnabled)
		{
            OnGazeExit();
            App.Instance.returnToHall(false);
		}else
		{
			App.Instance.callbackHelper.Platform_Return ();
		}

	}
}
