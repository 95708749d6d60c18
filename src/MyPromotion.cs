/*
 * Fetches a list of promoted apps from a web service on start and fills parallel arrays of image
 * names, image links, Android and iOS links, and sprites that MyAd reads. Start creates an Ads
 * folder under persistent data and checks connectivity. GetAllData runs only if that request
 * succeeds, and after parsing it starts DownloadAllImageIfNeed. Images are cached on disk by name,
 * so later runs load them locally instead of downloading them.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Collections;

using LitJson;

public class MyPromotion : MonoBehaviour {

	public bool imInited;
	public Sprite[] _Photos;
	const string webServiceUrl = "https://ads.example/exec?action=GetMyAd&self=";
	const string mySelf = "btsworld";
	public string[] _IMGName = new string[25];
	public string[] _IMGLink = new string[25];
	public string[] _lAndroid = new string[25];
	public string[] _lIOS = new string[25];
	private const float maxWaitTime = 60.0f;
	const int orgX = 480, orgY = 160;
	private string saveFolder;
	
	void Start(){
		if (!imInited) {
			saveFolder = Application.persistentDataPath + "/Ads/";
			if (!Directory.Exists (saveFolder)) {
				Directory.CreateDirectory (saveFolder);
			}
			StartCoroutine (LetCheckTheConnection ());
		}
	}
	IEnumerator LetCheckTheConnection(){
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error == null) {
			imInited = true;
			StartCoroutine(GetAllData());
		}
	}
	IEnumerator GetAllData(){
		bool haveError = false;
		string connectionString =webServiceUrl + mySelf;
		float endWait = Time.time + maxWaitTime;
		WWW www = new WWW(connectionString);
		// Polls every frame and gives up after 60 seconds, leaving the arrays unchanged.
		while (!www.isDone) {
			if(Time.time >= endWait){
				haveError = true;
				yield break;	
			}
			yield return null;
		}
		if (www.isDone && string.IsNullOrEmpty (www.error)) {
			if(!haveError){
				string jsonString =  www.text;
				JsonData[] BK;
				try{
					BK = JsonMapper.ToObject<JsonData[]>(jsonString);
				}catch{
					yield break;
				}
				if(BK != null){
					// All five arrays are replaced with arrays of the reply's length, so indices
					// line up across them; sprites stay null until their images load.
					_IMGName = new string[BK.Length];
					_IMGLink = new string[BK.Length];
					_lAndroid = new string[BK.Length];
					_lIOS = new string[BK.Length];
					_Photos = new Sprite[BK.Length];
					for(int i=0;i< BK.Length; i++){
						_IMGName [i] = (string)BK [i] ["ImageName"];
						_IMGLink [i] = (string)BK [i] ["ImageLink"];
						_lAndroid [i] = (string)BK [i] ["Android"];
						_lIOS [i] = (string)BK [i] ["iOS"];
					}
					StartCoroutine(DownloadAllImageIfNeed());
				}
			}
		}
	}
	IEnumerator DownloadAllImageIfNeed(){
		for (int a = 0; a < _IMGLink.Length; a++) {
			string thePath = saveFolder + _IMGName[a] + ".jpg";
			// Skips entries whose name resolves outside the Ads folder, such as an ImageName of
			// "../x".
			if (!IsInsideSaveFolder (thePath)) {
				continue;
			}
			if (File.Exists (thePath)) {
				byte[] bytes = File.ReadAllBytes(thePath);
				// LoadImage replaces the texture's size with the image's own, so 480 by 160 is
				// only the starting size.
				Texture2D grpTexture = new Texture2D (orgX, orgY, TextureFormat.RGB24, false);
				grpTexture.filterMode = FilterMode.Trilinear;
				grpTexture.LoadImage(bytes);
				Rect grpRect = new Rect (0f,0f, grpTexture.width, grpTexture.height);
				_Photos[a] = Sprite.Create (grpTexture, grpRect, new Vector2 (0.5f, 0.5f));
				yield return new WaitForEndOfFrame ();	
			} else {
				// On a failed download nothing is written and the sprite stays null, which MyAd
				// checks before showing a banner.
				WWW _Connection = new WWW (_IMGLink[a]);
				yield return _Connection;
				if (_Connection.error == null && _Connection.bytes != null) {
					File.WriteAllBytes (thePath, _Connection.bytes);
					Texture2D imgTexture = _Connection.texture;
					Rect imgRect = new Rect (0f,0f,imgTexture.width,imgTexture.height);
					_Photos[a] = Sprite.Create(imgTexture,imgRect,new Vector2(0.5f,0.5f));			
				}
			}
		}
	}
	private bool IsInsideSaveFolder(string thePath){
		try{
			string baseFull = Path.GetFullPath (saveFolder);
			// The trailing separator stops a sibling folder such as Ads2 from passing the prefix
			// test.
			if (!baseFull.EndsWith (Path.DirectorySeparatorChar.ToString ()) && !baseFull.EndsWith (Path.AltDirectorySeparatorChar.ToString ())) {
				baseFull += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath (thePath).StartsWith (baseFull, System.StringComparison.Ordinal);
		}catch{
			return false;
		}
	}
}
