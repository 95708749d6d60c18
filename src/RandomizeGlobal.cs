/*
 * Provides an identity index array and Fisher–Yates shuffles. The array versions reorder their
 * input in place, while the list versions shuffle a copy and leave the input unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomizeGlobal{
	/// <summary>
	/// For length 4 this returns {0, 1, 2, 3}; GameSunbae shuffles such an array to get a random
	/// order of ids.
	/// </summary>
	public static int[] CreatAnSimpleIntArray(int theLength){
		int[] newArray = new int[theLength];
		for (int a = 0; a < theLength; a++) {
			newArray [a] = a;
		}
		return newArray;
	}
	public static int[] ShuffleInt(int[] oriArray){
		// The returned array is the same object as the argument, so callers holding the original
		// see it reordered too.
		int[] newArray = oriArray;
		//Fisher and Yates Start
		for (int i = newArray.Length - 1; i > 0; i--) {
			// Random.Range with int arguments excludes the upper bound, so using i + 1 lets
			// position i keep its own value.
			int randomIndex = Random.Range(0,i + 1);
			int temp = newArray[i];
			newArray[i] = newArray[randomIndex];
			newArray[randomIndex] = temp;
		}
		return newArray;
	}
	public static string[] shuffleStringArray(string[] oriArray){
		string[] newArray = oriArray;
		//Fisher and Yates Start
		for (int i = newArray.Length - 1; i > 0; i--) {
			int randomIndex = Random.Range(0,i + 1);
			string temp = newArray[i];
			newArray[i] = newArray[randomIndex];
			newArray[randomIndex] = temp;
		}
		return newArray;
	}
	public static List<int> ShuffleListInt(List<int> theList){
		List<int> newList = new List<int>();
		for (int a = 0; a < theList.Count; a++) {
			newList.Add (theList [a]);
		}
		//Fisher and Yates Start
		for (int i = newList.Count - 1; i > 0; i--) {
			int randomIndex = Random.Range(0,i + 1);
			int temp = newList[i];
			newList[i] = newList[randomIndex];
			newList[randomIndex] = temp;
		}
		return newList;
	}
	public static List<string> shuffleListString(List<string> theList){
		List<string> newList = new List<string>();
		for (int a = 0; a < theList.Count; a++) {
			newList.Add (theList [a]);
		}
		//Fisher and Yates Start
		for (int i = newList.Count - 1; i > 0; i--) {
			int randomIndex = Random.Range(0,i + 1);
			string temp = newList[i];
			newList[i] = newList[randomIndex];
			newList[randomIndex] = temp;
		}
		return newList;
	}	
}
