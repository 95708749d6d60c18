/*
 * Runs a timed quiz that shows a group photo with answer buttons. Start shuffles the order of the
 * group library. StartTheGame starts the countdown and the first question. Each answer is scored,
 * and after a short pause the next question is built. onTimeUp clears imPlaying and canAnswer,
 * then shows FreeOver with the score. Because MakeAQuestion checks imPlaying before and after its
 * wait, a question already underway is dropped once time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameGroup : MonoBehaviour {
    public GameObject _Pregame, _PlayArea, _Complete;
    public TimerControl theTimer;
    int theScore, qCount;
    int[] qRDA;
    bool canAnswer, imPlaying;
    public Image thePhoto;
    public Image[] _ABacks;
    public Color[] _CLR;
    //0 is normal, 1 is crr, 2 is wrong
    public Text[] _ATxts;
    public AudioClip[] sFX;
    string[] theLib;
    string theCorrectGroup;
    float totalTime = 20f;

    // Start is called before the first frame update
    void Start() {
        theLib = MyCommon._AllGroup;
        qRDA = RandomizeGlobal.CreatAnSimpleIntArray(theLib.Length);
        qRDA = RandomizeGlobal.ShuffleInt(qRDA);
        AllContainerHiden();
        _Pregame.SetActive(true);
    }

    public void StartTheGame() {
        theScore = 0;
        canAnswer = false;
        AllContainerHiden();
        imPlaying = true;
        StartCoroutine(MakeAQuestion());
        theTimer.StartCountDown(totalTime);
    }

    IEnumerator MakeAQuestion() {
        if (imPlaying) {
            // The shuffled order is reused from the start once every group has been asked.
            if (qCount >= theLib.Length) {
                qCount = 0;
            }
            foreach (Image ima in _ABacks) {
                ima.gameObject.SetActive(false);
            }
            _PlayArea.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            // Time may run out during the wait, and then the round is over.
            if (!imPlaying) {
                yield break;
            }
            // The correct label comes back through the out parameter, and CheckTheAns compares it
            // with the text of the chosen button.
            List<string> theOpList = MyUtils.OptionsForAQuestion(
                qRDA[qCount], theLib, _ABacks.Length, out theCorrectGroup);
            for (int k = 0; k < _ABacks.Length; k++) {
                _ABacks[k].color = _CLR[0];
                _ATxts[k].text = theOpList[k];
            }
            thePhoto.sprite = MyCommon.AGroupFromResource(qRDA[qCount]);
            foreach (Image ima in _ABacks) {
                ima.gameObject.SetActive(true);
            }
            canAnswer = true;
        }

    }

    public void UserAnswer(int id) {
        if (canAnswer) {
            canAnswer = false;
            StartCoroutine(CheckTheAns(id));
        }
    }

    IEnumerator CheckTheAns(int aid) {
        // The answer is judged by comparing the button text with the stored correct label, not by
        // button index.
        if (theCorrectGroup == _ATxts[aid].text) {
            theScore++;
            _ABacks[aid].color = _CLR[1];
            GetComponent<AudioSource>().clip = sFX[0];
        } else {
            _ABacks[aid].color = _CLR[2];
            GetComponent<AudioSource>().clip = sFX[1];
        }
        // The position advances on right and wrong answers alike, so each question is asked once
        // per pass.
        qCount++;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(MakeAQuestion());
    }

    void onTimeUp() {
        StartCoroutine(MakeEndGame());
    }

    /// <summary>
    /// Both flags are cleared before the wait so that answers and pending questions stop at once.
    /// </summary>
    IEnumerator MakeEndGame() {
        imPlaying = false;
        canAnswer = false;
        _PlayArea.SetActive(false);
        GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(0.4f);
        _Complete.SetActive(true);
        _Complete.GetComponent<FreeOver>().CallOver(theScore);
    }

    void AllContainerHiden() {
        _Pregame.SetActive(false);
        _PlayArea.SetActive(false);
        _Complete.SetActive(false);
    }
}
