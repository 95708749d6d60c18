/*
 * Runs a survival quiz in which a song plays backwards and the player names it from the answer
 * buttons. Each question shows the round number, fills the options from the shuffled song order,
 * and plays the clip reversed. CheckTheAns marks the choice, then replays the song forwards from
 * the start as a reveal. A right answer moves to the next round. A wrong one ends the game, and
 * the number of rounds survived goes to FreeOver as the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameReverse : MonoBehaviour {

    public GameObject _Pregame, _PlayArea, _Complete, _SINormal, _SIReverse;
    public Text roundTXT;
    int roundCount, qCount;
    int[] songRDA;
    bool canAnswer;
    public Image[] _ABacks;
    public Color[] _CLR;
    //0 is normal, 1 is crr, 2 is wrong, 3 is none, 4 is click
    public Text[] _ATxts;
    string[] theLib;
    string theCorrectSong;

    // Start is called before the first frame update
    void Start() {
        theLib = MyCommon._AllSongs;
        songRDA = RandomizeGlobal.CreatAnSimpleIntArray(theLib.Length);
        songRDA = RandomizeGlobal.ShuffleInt(songRDA);
        AllContainerHiden();
        _Pregame.SetActive(true);
    }

    public void StartTheGame() {
        roundCount = 0;
        canAnswer = false;
        AllContainerHiden();
        StartCoroutine(MakeAQuestion());
    }

    IEnumerator MakeAQuestion() {
        // The shuffled song order wraps around once every song has been used.
        if (qCount >= theLib.Length) {
            qCount = 0;
        }
        foreach (Image ima in _ABacks) {
            ima.gameObject.SetActive(false);
        }
        _PlayArea.SetActive(true);
        roundTXT.text = "round " + (roundCount+1).ToString();
        yield return new WaitForSeconds(0.5f);
        List<string> theOpList = MyUtils.OptionsForAQuestion(
            songRDA[qCount], theLib, _ABacks.Length, out theCorrectSong);
        for (int k = 0; k < _ABacks.Length; k++) {
            _ABacks[k].color = _CLR[0];
            _ATxts[k].text = theOpList[k];
        }
        foreach (Image ima in _ABacks) {
            ima.gameObject.SetActive(true);
        }
        canAnswer = true;

        GetComponent<AudioSource>().clip = MyCommon.ASongFromResource(songRDA[qCount]);
        // Playback starts at 9 s with negative pitch, so the reversed audio runs backwards from
        // that point toward the beginning.
        GetComponent<AudioSource>().time = 9f;
        GetComponent<AudioSource>().pitch = -1f;
        GetComponent<AudioSource>().Play();
        _SINormal.SetActive(false);
        _SIReverse.SetActive(true);
    }

    public void UserAnswerSongVoice(int id) {
        if (canAnswer) {
            canAnswer = false;
            StartCoroutine(CheckTheAns(id));
        }
    }

    IEnumerator CheckTheAns(int aid) {
        GetComponent<AudioSource>().Stop();
        // All buttons are dimmed, the chosen one gets the click colour, and after 0.3 s it tweens
        // to the right or wrong colour.
        foreach (Image ima in _ABacks) {
            ima.color = _CLR[3];
        }
        _ABacks[aid].color = _CLR[4];
        _SIReverse.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        if (theCorrectSong == _ATxts[aid].text) {
            _ABacks[aid].DOColor(_CLR[1], 1f);
        } else {
            _ABacks[aid].DOColor(_CLR[2], 2f);
        }
        _SINormal.SetActive(true);
        // Time and pitch are reset so the reveal plays the same clip forwards from its start for 3
        // s.
        GetComponent<AudioSource>().time = 0f;
        GetComponent<AudioSource>().pitch = 1f;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(3f);
        GetComponent<AudioSource>().Stop();
        qCount++;
        if (theCorrectSong == _ATxts[aid].text) {
            roundCount++;
            StartCoroutine(MakeAQuestion());
        } else {
            _PlayArea.SetActive(false);
            GetComponent<AudioSource>().Stop();
            yield return new WaitForSeconds(0.4f);
            _Complete.SetActive(true);
            // The score is the number of rounds cleared. For example, a wrong answer in round 3
            // gives 2.
            _Complete.GetComponent<FreeOver>().CallOver(roundCount);
        }
    }

    void AllContainerHiden() {
        _Pregame.SetActive(false);
        _PlayArea.SetActive(false);
        _Complete.SetActive(false);
    }
}
