using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shared helpers: scene loads, saved values, the unlock flag, stars and answer options.
/// </summary>
public class MyUtils {

	private const string _KAllUnlock = "AllGameUnlock";
	/// <summary>
	/// The scores for 1, 2 and 3 stars, by game ID: 0 Song Guess, 1 The Voice, 2 Golden Group,
	/// 3 Sunbae, 4 Intro, 5 Reverse (rounds cleared), 6 Cocktail (songs found).
	/// </summary>
	private static int[,] starScores = new int[7, 3] {
		{3, 6, 10}, {3, 6, 10}, {3, 6, 10}, {3, 6, 10}, {3, 6, 10}, {1, 3, 6}, {3, 6, 12}
	};

	public static void toAScene(string sName){
		SceneManager.LoadScene (sName);
	}
	public static void toHome(){
		toAScene ("Home");
	}
	public static void toURL(string theURL){
		Application.OpenURL (theURL);
	}
	public static int GetSaveInt(string theKey, int theDefault = 0){
		return PlayerPrefs.GetInt (theKey, theDefault);
	}
	public static void UpdateSaveInt(string theKey, int theValue){
		PlayerPrefs.SetInt (theKey, theValue);
		PlayerPrefs.Save ();
	}
	public static string GetSaveString(string theKey, string theDefault){
		return PlayerPrefs.GetString (theKey, theDefault);
	}
	public static void UpdateSaveString(string theKey, string theValue){
		PlayerPrefs.SetString (theKey, theValue);
		PlayerPrefs.Save ();
	}
	public static void UnlockCondiMeet(){
		UpdateSaveInt (_KAllUnlock, 1);
	}
	public static bool AllGameAreUnlock(){
		return GetSaveInt (_KAllUnlock) == 1;
	}
	public static int CalculateBestStar(int gameID, int theScore){
		int theStar = 0;
		for (int a = 0; a < 3; a++) {
			if (theScore >= starScores [gameID, a]) {
				theStar++;
			}
		}
		return theStar;
	}
	/// <summary>
	/// theCount options: lib[answerIndex] once at a random place, and other entries of lib whose
	/// texts differ from the answer and from each other, since the libraries repeat names.
	/// </summary>
	public static List<string> OptionsForAQuestion(int answerIndex, string[] lib, int theCount, out string theAnswer){
		theAnswer = lib [answerIndex];
		List<string> theOptions = new List<string> ();
		int[] theOrder = RandomizeGlobal.ShuffleInt (RandomizeGlobal.CreatAnSimpleIntArray (lib.Length));
		for (int a = 0; a < theOrder.Length && theOptions.Count < theCount - 1; a++) {
			string theDecoy = lib [theOrder [a]];
			if (theDecoy != theAnswer && !theOptions.Contains (theDecoy)) {
				theOptions.Add (theDecoy);
			}
		}
		theOptions.Insert (Random.Range (0, theOptions.Count + 1), theAnswer);
		return theOptions;
	}
	public static void _DebugOnEditor(string theMessage){
		if (Application.isEditor) {
			Debug.Log (theMessage);
		}
	}
}
