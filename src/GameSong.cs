/*
 * Runs three timed 20-second quiz modes, chosen from MyCommon.playingGame. Value 0 names the song,
 * 1 names the singer, and 4 names the song from its intro; InitLib remaps 4 to type 2. InitLib
 * picks the library and shuffles its order, and CallShowPregame fills the intro panel for the
 * chosen type. Questions, answers and the end of the game run as in the group quiz, except that
 * each question also loads and plays an audio clip. onTimeUp clears imPlaying, so a question
 * already underway is dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameSong : MonoBehaviour {
    public GameObject _Pregame, _PlayArea, _Complete;
    int theGameType;
    public TimerControl theTimer;
    int theScore, qCount;
    int[] songRDA;
    bool canAnswer, imPlaying;
    public Image[] _ABacks;
    public Color[] _CLR;
    //0 is normal, 1 is crr, 2 is wrong
    public Text[] _ATxts;
    public AudioClip[] sFX;
    string[] theLib;
    string theCorrectSong;
    float totalTime = 20f;
    public Sprite[] _GIcons;
    public Text preName, preDes;
    public Image preIcon;
    /// <summary>
    /// Both arrays are indexed by theGameType 0 to 2, which is why InitLib maps game 4 to 2.
    /// </summary>
    string[] _GName = { "Song Guess", "TheVoice", "Intro" };
    string[] _GDes = { "guess the name of the playing song\nyou have 20 seconds",
                 "guess who is singing\nyou have 20 seconds",
                 "guess song name just by its intro\nyou have 20 seconds"
               };

    // Start is called before the first frame update
    void Start() {
        InitLib();
        AllContainerHiden();
        CallShowPregame();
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
            if (qCount >= theLib.Length) {
                qCount = 0;
            }
            foreach(Image ima in _ABacks) {
                ima.gameObject.SetActive(false);
            }
            _PlayArea.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            // Time may run out during the wait, and then the round is over.
            if (!imPlaying) {
                yield break;
            }
            List<string> theOpList = MyUtils.OptionsForAQuestion(
                songRDA[qCount], theLib, _ABacks.Length, out theCorrectSong); 
            for (int k=0; k<_ABacks.Length; k++) {
                _ABacks[k].color = _CLR[0];
                _ATxts[k].text = theOpList[k];
            }
            // Type 2 loads the intro clip and the other types load the full song, both by the same
            // shuffled index. For type 1, that index picks the singer entry and the song clip
            // together.
            if (theGameType == 2) {
                GetComponent<AudioSource>().clip = MyCommon.AnIntroFromResource(songRDA[qCount]);
            } else {
                GetComponent<AudioSource>().clip = MyCommon.ASongFromResource(songRDA[qCount]);
            }
            GetComponent<AudioSource>().Play();
            foreach (Image ima in _ABacks) {
                ima.gameObject.SetActive(true);
            }
            canAnswer = true;
        }

    }

    public void UserAnswerSongVoice(int id) {
        if (canAnswer) {
            canAnswer = false;
            StartCoroutine(CheckTheAns(id));
        }
    }

    IEnumerator CheckTheAns(int aid) {
        // The answer is judged by comparing button text with the correct label returned by
        // OptionsForAQuestion.
        if (theCorrectSong == _ATxts[aid].text) {
            theScore++;
            _ABacks[aid].color = _CLR[1];
            GetComponent<AudioSource>().clip = sFX[0];
        } else {
            _ABacks[aid].color = _CLR[2];
            GetComponent<AudioSource>().clip = sFX[1];
        }
        // The position advances on every answer, right or wrong.
        qCount++;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(MakeAQuestion());
    }

    void onTimeUp() {
        StartCoroutine(MakeEndGame());
    }

    IEnumerator MakeEndGame() {
        imPlaying = false;
        canAnswer = false;
        _PlayArea.SetActive(false);
        GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(0.4f);
        _Complete.SetActive(true);
        _Complete.GetComponent<FreeOver>().CallOver(theScore);
    }

    void CallShowPregame() {
        // theGameType must already be set by InitLib, which Start calls before this.
        preIcon.sprite = _GIcons[theGameType];
        preName.text = _GName[theGameType];
        preDes.text = _GDes[theGameType];
        _Pregame.SetActive(true);
    }

    void AllContainerHiden() {
        _Pregame.SetActive(false);
        _PlayArea.SetActive(false);
        _Complete.SetActive(false);
    }

    void InitLib() {
        theGameType = MyCommon.playingGame;
        // Only the values 0, 1 and 4 choose a library.
        if (theGameType == 0) {
            theLib = MyCommon._AllSongs;
        } else if (theGameType == 1) {
            theLib = MyCommon._AllSingers;
        } else if (theGameType == 4) {
            theGameType = 2;
            theLib = MyCommon._AlLIntro;
        }
        
        songRDA = RandomizeGlobal.CreatAnSimpleIntArray(theLib.Length);
        songRDA = RandomizeGlobal.ShuffleInt(songRDA);
    }
}
