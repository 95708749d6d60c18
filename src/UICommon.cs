/*
 * Button handlers that quit to home, advance MyCommon.playingGame and load that LV scene, or open
 * a URL.
 */
using UnityEngine;

public class UICommon : MonoBehaviour {

	public void ClickQuit(){
		MyUtils.toHome ();
	}
	public void ClickNextLevel(){
		MyCommon.playingGame++;
		MyUtils.toAScene ("LV" + MyCommon.playingGame);
	}
	public void ClickURL(string theURL){
		MyUtils.toURL (theURL);
	}
}
