/*
 * One of a group of toggle buttons: gazing stores mStatus in App.Instance.isLocal and highlights
 * this button within mGroup.
 */
using UnityEngine;
using UnityEngine.UI;
public class VideoListDtaStatusTeleport : EntryTeleport {
	public bool mStatus;

	public GameObject[] mGroup;


	public Button getButton()
	{
		return this.gameObject.GetComponent<Button> ();
	}

    public override void _onStart()
    {
        base._onStart();
        // The button whose mStatus is false highlights itself at start, which makes it the
        // default.
        if(mStatus == false)
        {
            this.selectSelf();
        }
    }
    public override void gazeEnter()
	{

		base.gazeEnter ();
        App.Instance.isLocal = mStatus;
       selectSelf();
    }
	public void selectSelf()
	{
		for (int i = 0; i < mGroup.Length; i++) {
			GameObject go = mGroup [i];
			Button button = go.GetComponent<Button> ();
			ColorBlock colors = button.colors;
			// Each mGroup entry needs a Button. This one gets an opaque normal colour and the rest
			// get black at alpha 0.1.
			if (go.Equals (this.gameObject)) {
				colors.normalColor = new Color (0.2f, 0.247f, 0.31f, 1f);
			}else
			{
				colors.normalColor = new Color (0f, 0f, 0f, 0.1f);
			}

			button.colors = colors;
		}
	}
}
