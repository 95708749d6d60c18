/*
 * Shows one cross-promotion banner each time it is enabled, using a saved counter to rotate
 * through the entries MyPromotion loaded, and opens that entry's store link when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAd : MonoBehaviour {

	public Image theBanner;
	private string currentGame;
	private int showGame;
	private bool haveAd;
	private string theKey = "MyAdShow";

	private void OnEnable(){
		haveAd = false;
		theBanner.gameObject.SetActive(false);
		GameObject tempPromo = GameObject.Find (MyCommon._PromoObjectName);
		if (tempPromo != null) {
			MyPromotion showMyPromo = tempPromo.GetComponent<MyPromotion> ();
			showGame = MyUtils.GetSaveInt (theKey,0);
			if (showGame >= showMyPromo._IMGName.Length) {
				showGame = 0;
			}
			if (showMyPromo._Photos [showGame] != null) {
				theBanner.sprite = showMyPromo._Photos [showGame];
				theBanner.gameObject.SetActive (true);
				currentGame = showMyPromo._lAndroid[showGame];
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					currentGame = showMyPromo._lIOS[showGame];
				}
				haveAd = true;
			}
			// The counter advances even when the current image has not loaded yet, so the next
			// enable moves on to the following entry.
			showGame++;
			MyUtils.UpdateSaveInt (theKey,showGame);
		}
	}
	public void pickMe()
	{
		if (haveAd) {
			Application.OpenURL (currentGame);
		}
	}
}
