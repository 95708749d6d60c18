/*
 * Runs a round-based music game. Three songs play at once, and the player must pick their three
 * names from a shuffled set of option slots. Start shuffles the song order and adds three
 * AudioSources, one per simultaneous song. MakeAQuestion fills the slots with three correct songs
 * and three decoys, records which slots are correct, and starts playback. UserPickCockOption
 * toggles up to three picks, and UserSubmitCock stops the music and starts RunCheckCocktail. That
 * coroutine reveals each slot, adds points and removes lives, then either builds the next round or
 * hands the score to FreeOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameCock : MonoBehaviour {
    public GameObject _Pregame, _PlayArea, _Complete, _CockPlaying, _CockSubmit, _CockChecking, _PlayGroup;
    public GameObject[] _Hearts;
    /// <summary>
    /// qCount is the read position in songRDA, and cockUPickCount is how many slots are currently
    /// selected.
    /// </summary>
    int qCount, cockUPickCount, _Lives, theScore;
    bool canPickAnswer;
    /// <summary>
    /// cockCorrectPicks holds slot indices, not song ids: the positions in cockOpIDs where a
    /// correct song landed.
    /// </summary>
    int[] songRDA, cockCorrectPicks;
    public Color[] _CLR;
    //0 is normal, 1 is click, 2 is crr, 3 is wrong
    public AudioClip[] sfx;
    //crr, wrong
    public Text scoreText;
    AudioSource[] mPlayers;
    /// <summary>
    /// cockPicked is indexed by option slot and is rebuilt each round by ResetMyPicks.
    /// </summary>
    bool[] cockPicked;
    public Image[] cockBack, cockLines;
    public Text[] cockName;
    /// <summary>
    /// cockOpIDs holds the song id shown in each option slot after shuffling.
    /// </summary>
    List<int> cockOpIDs;
    string[] theLib;

    // Start is called before the first frame update
    void Start() {
        theLib = MyCommon._AllSongs;
        songRDA = RandomizeGlobal.CreatAnSimpleIntArray(theLib.Length);
        songRDA = RandomizeGlobal.ShuffleInt(songRDA);
        mPlayers = new AudioSource[3];
        for (int k = 0; k < mPlayers.Length; k++) {
            mPlayers[k] = this.gameObject.AddComponent<AudioSource>();
            mPlayers[k].volume = 0.3f;
            mPlayers[k].spatialBlend = 0f;
            mPlayers[k].playOnAwake = false;
            mPlayers[k].loop = false;
        }
        AllContainerHiden();
        _Pregame.SetActive(true);
    }

    public void StartTheGame() {
        theScore = 0;
        scoreText.text = "score: " + theScore.ToString();
        _Lives = _Hearts.Length;
        AllContainerHiden();
        _PlayArea.SetActive(true);
        _PlayGroup.SetActive(false);
        StartCoroutine(MakeAQuestion());
    }

    IEnumerator MakeAQuestion() {
        // Each round reads three entries, so the position wraps before it runs off the end. With
        // 10 songs, qCount 6 reads entries 6, 7 and 8, while qCount 7 first resets to 0.
        if (qCount + 3 >= theLib.Length) {
            qCount = 0;
        }
        yield return new WaitForSeconds(0.3f);
        int[] crrIDs = new int[3];
        for(int k = 0; k < 3; k++) {
            crrIDs[k] = songRDA[qCount];
            qCount++;
        }
        // Decoys are every song outside the three correct ones, shuffled. Only the first three are
        // used, so the library needs at least six songs.
        List<int> otIDs = new List<int>();
        for (int k=0; k<theLib.Length; k++) {
            if (aCorrectSong(k, crrIDs) == false) {
                otIDs.Add(k);
            }
        }
        otIDs = RandomizeGlobal.ShuffleListInt(otIDs);
        

        cockOpIDs = new List<int>();
        for (int k = 0; k < crrIDs.Length; k++) {
            cockOpIDs.Add(crrIDs[k]);
            cockOpIDs.Add(otIDs[k]);
            // Each of the three players gets one correct song, so CallMusic(true) plays all three
            // together.
            mPlayers[k].clip = MyCommon.ASongFromResource(crrIDs[k]);
        }
        // The shuffle mixes correct songs and decoys across the slots.
        cockOpIDs = RandomizeGlobal.ShuffleListInt(cockOpIDs);
        cockCorrectPicks = new int[crrIDs.Length];
        int cpc = 0;

        // Scanning the slots in order fills cockCorrectPicks with the positions of the three
        // correct songs. cpc ends at 3 once all six slots are checked.
        for (int k = 0; k < cockBack.Length; k++) {
            cockBack[k].color = _CLR[0];
            cockLines[k].color = _CLR[0];
            cockName[k].text = theLib[cockOpIDs[k]];
            for (int j = 0; j < crrIDs.Length; j++) {
                if (cockOpIDs[k] == crrIDs[j]) {
                    cockCorrectPicks[cpc] = k;
                    cpc++;
                    break;
                }
            }
            
        }
        yield return new WaitForEndOfFrame();
        cockUPickCount = 0;
        ResetMyPicks();
        ShowCockStatus(0);
        canPickAnswer = true;
        _PlayGroup.SetActive(true);
        CallMusic(true);
    }

    /// <summary>
    /// A picked slot is unselected and the status returns to playing. An unpicked slot is selected
    /// only while fewer than three are chosen, and the third pick shows the submit control.
    /// </summary>
    public void UserPickCockOption(int oID) {
        if (canPickAnswer) {
            if (cockPicked[oID]) {
                cockBack[oID].color = _CLR[0];
                cockLines[oID].color = _CLR[0];
                cockUPickCount--;
                ShowCockStatus(0);
                cockPicked[oID] = false;
            } else {
                if (cockUPickCount < 3) {
                    cockBack[oID].color = _CLR[1];
                    cockLines[oID].color = _CLR[1];
                    cockUPickCount++;
                    cockPicked[oID] = true;
                    if (cockUPickCount == 3) {
                        ShowCockStatus(1);
                    }
                }
            }
            
        }
    }

    public void UserSubmitCock() {
        CallMusic(false);
        StartCoroutine(RunCheckCocktail());
    }

    /// <summary>
    /// Slots are revealed one by one. A correct slot plays its own song on player 0 for 2 s and
    /// scores only if it was picked. A wrong slot costs a life only if it was picked. Unpicked
    /// wrong slots cost nothing.
    /// </summary>
    IEnumerator RunCheckCocktail() {
        canPickAnswer = false;
        ShowCockStatus(2);
        yield return new WaitForSeconds(0.5f);
        for (int k = 0; k < cockName.Length; k++) {
            bool crr = aCorrectSong(k, cockCorrectPicks);
            if (crr) {
                cockBack[k].DOColor(_CLR[2], 1f);
                cockLines[k].DOColor(_CLR[2], 1f);
                mPlayers[0].clip = MyCommon.ASongFromResource(cockOpIDs[k]);
                mPlayers[0].Play();
                if (cockPicked[k]) {
                    theScore++;
                    scoreText.text = "score: " + theScore.ToString();
                }
                yield return new WaitForSeconds(2f);
                mPlayers[0].Stop();
            } else {
                cockBack[k].DOColor(_CLR[3], 1f);
                cockLines[k].DOColor(_CLR[3], 1f);
                if (cockPicked[k]) {
                    mPlayers[0].clip = sfx[1];
                    mPlayers[0].Play();
                    _Lives -= 1;
                    CheckShowLives();
                }
                yield return new WaitForSeconds(1f);
                // Lives are checked after every wrong slot. At zero, the reveal stops and the
                // game-over panel gets the current score.
                if (_Lives <= 0) {
                    _PlayArea.SetActive(false);
                    yield return new WaitForSeconds(0.5f);
                    _Complete.SetActive(true);
                    _Complete.GetComponent<FreeOver>().CallOver(theScore);
                    break;
                }
            }
        }
        // The next round starts only when the loop finished with lives left.
        if (_Lives > 0) {
            StartCoroutine(MakeAQuestion());
        }
    }

    public void CallMusic(bool toPlay) {
        foreach (AudioSource as1 in mPlayers) {
            if (toPlay) {
                as1.Play();
            } else {
                as1.Stop();
            }
        }
    }

    /// <summary>
    /// Hearts with index below _Lives are shown. For example, 3 hearts with _Lives 1 shows only the
    /// first.
    /// </summary>
    void CheckShowLives() {
        for (int k = 0; k < _Hearts.Length; k++) {
            if (k < _Lives) _Hearts[k].SetActive(true);
            else _Hearts[k].SetActive(false);
        }
    }

    /// <summary>
    /// 0 shows playing, 1 shows submit and 2 shows checking. Any other value hides all three.
    /// </summary>
    void ShowCockStatus(int pro) {
        _CockChecking.SetActive(false);
        _CockPlaying.SetActive(false);
        _CockSubmit.SetActive(false);
        if (pro == 0) {
            _CockPlaying.SetActive(true);
        } else if (pro == 1) {
            _CockSubmit.SetActive(true);
        } else if (pro == 2) {
            _CockChecking.SetActive(true);
        }
    }

    void ResetMyPicks() {
        cockPicked = new bool[cockBack.Length];
        for (int k = 0; k < cockPicked.Length; k++) {
            cockPicked[k] = false;
        }
    }

    /// <summary>
    /// A linear membership test, used both on song ids (MakeAQuestion) and on slot indices
    /// (RunCheckCocktail).
    /// </summary>
    bool aCorrectSong(int theID, int[] crCheck) {
        bool aSong = false;
        for (int k = 0; k < crCheck.Length; k++) {
            if (theID == crCheck[k]) {
                aSong = true;
                break;
            }
        }
        return aSong;
    }

    void AllContainerHiden() {
        _Pregame.SetActive(false);
        _PlayArea.SetActive(false);
        _Complete.SetActive(false);
    }
}
