/*
 * Runs a timed quiz in which two group photos are shown and the player picks whether the first
 * debuted earlier, in the same year or later. Start shuffles the group indices once, and
 * StartTheGame resets the score and starts a 20-second TimerControl countdown together with the
 * first question. UserAnswer lets one answer per question through to CheckTheAns, which scores it
 * and asks the next pair. onTimeUp ends play and hands the score to the result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSunbae : MonoBehaviour {

	public TimerControl theTimer;
	int theScore;
	int qCount;
	int theCorrectChoice;
	int[] qRDA;
	bool canAnswer, imPlaying;
	public GameObject _Pregame, _PlayArea, _Complete, _PlayGroup;
	public Image[] _ABacks, sbPhoto;
	public Color[] _CLR;
	public AudioClip[] sFX;
	string[] theLib;
	float totalTime = 20.0f;

	void Start () {
		theLib = MyCommon._AllGroup;
		qRDA = RandomizeGlobal.CreatAnSimpleIntArray (theLib.Length);
		qRDA = RandomizeGlobal.ShuffleInt (qRDA);
		AllContainerHiden ();
		_Pregame.SetActive (true);
	}
	public void StartTheGame(){
		theScore = 0;
		canAnswer = false;
		AllContainerHiden ();
		imPlaying = true;
		StartCoroutine(MakeAQuestion ());
		theTimer.StartCountDown (totalTime);
	}
	IEnumerator MakeAQuestion(){
		if (imPlaying) {
			// Each question uses two consecutive shuffled entries. With 39 groups, qCount runs 0,
			// 2, ..., 36, and at 38 the order is reshuffled, so the last entry sits out that pass.
			if (qCount + 1 >= theLib.Length) {
				qCount = 0;
				qRDA = RandomizeGlobal.ShuffleInt (qRDA);
			}
			_PlayGroup.SetActive(false);
			_PlayArea.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			// Time may run out during the wait, and then the round is over.
			if (!imPlaying) {
				yield break;
			}
			sbPhoto [0].sprite = MyCommon.AGroupFromResource (qRDA [qCount]);
			sbPhoto [1].sprite = MyCommon.AGroupFromResource (qRDA [qCount + 1]);
			int year1 = MyCommon._AllDebut [qRDA [qCount]];
			int year2 = MyCommon._AllDebut [qRDA [qCount + 1]];
			// Index 0 means the first group debuted earlier, 1 the same year and 2 later, and
			// answer ids must follow that order; for example, 2007 against 2010 gives 0.
			if (year1 < year2) {
				theCorrectChoice = 0;
			}else if(year1 == year2){
				theCorrectChoice = 1;
			}else if(year1 > year2){
				theCorrectChoice = 2;
			}
			for (int a = 0; a < _ABacks.Length; a++) {
				_ABacks [a].color = _CLR [0];
			}
			_PlayGroup.SetActive(true);
			canAnswer = true;
		}
	}
	public void UserAnswer(int id){
		if (canAnswer) {
			canAnswer = false;
			StartCoroutine(CheckTheAns(id));	
		}
	}
	IEnumerator CheckTheAns(int aid){
		if (theCorrectChoice == aid) {
			theScore++;
			_ABacks [aid].color = _CLR [1];
			GetComponent<AudioSource>().clip = sFX[0];
		} else {
			_ABacks [aid].color = _CLR [2];
			GetComponent<AudioSource>().clip = sFX[1];
		}
		qCount += 2;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (MakeAQuestion ());
	}
	void onTimeUp(){
		StartCoroutine (MakeEndGame ());
	}
	IEnumerator MakeEndGame(){
		imPlaying = false;
		canAnswer = false;
		_PlayArea.SetActive (false);
		GetComponent<AudioSource>().Stop();
		yield return new WaitForSeconds (0.4f);
		_Complete.SetActive (true);
		_Complete.GetComponent<FreeOver> ().CallOver (theScore);
	}
	void AllContainerHiden(){
		_Pregame.SetActive (false);
		_PlayArea.SetActive (false);
		_Complete.SetActive(false);
	}
}
