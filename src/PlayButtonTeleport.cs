/*
 * After the base gaze handling, calls play with a null URL on App.Instance.moviePlayerController.
 */
using UnityEngine;



public class PlayButtonTeleport : EntryTeleport {


    public override void gazeEnter()
    {
       
        base.gazeEnter();
    }
    public override void OnGazeEnter()
    {
        base.OnGazeEnter();
        App.Instance.moviePlayerController.play(null);
    }
}
