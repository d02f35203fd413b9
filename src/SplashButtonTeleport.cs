/*
 * Gazing initialises the hall, then calls the platform's set-first-run query.
 */
using UnityEngine;

public class SplashButtonTeleport : EntryTeleport {


	public override void gazeEnter()
	{
		base.gazeEnter();

		App.Instance.Callback_Init_Hall();
        App.Instance.callbackHelper.Platform_Query_Set_First_run();
    }
}
