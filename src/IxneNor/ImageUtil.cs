/*
 * Coroutine that downloads an image from a URL and passes the texture to a callback; on error it
 * only logs, so the callback is not called.
 */
using UnityEngine;
using System.Collections;

namespace IxneNor
{
	public class Utils {

		//load image form net
		public static IEnumerator loadImage(string url, Utils.Callback_OnLoad callback)
		{		
			WWW w = new WWW(url);
			yield return w;

			if (w.error != null) {
				Debug.Log("on load error: source path="+url+",error:"+w.error);
			} else {
				callback(w.texture);
			}
		}

	    public delegate void Callback_OnLoad(Texture2D result);

	}
}
