/*
 * Runs the end-of-game panel that every mini-game opens through CallOver. CallOver first finds the
 * persistent ad object by name and asks it for an ad. It then builds a per-game save key from
 * MyCommon.playingGame and shows the current and stored best scores. It lights stars, saves and
 * reports a new best, and may tell the daily mission object that a mission is done. The key is
 * kept in ldbID, so clickLeaderBoard opens the board of the game that CallOver last handled.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using DG.Tweening;

public class FreeOver : MonoBehaviour {
    AdsNetwork _ADS;
    public Text cScore, bScore;
    string ldbID;
    public GameObject[] _Stars;
    public GameObject _DLCompletion;

    public void CallOver(int theScore) {
        // The ad lookup and request happen only while _ADS is unset. If the object is not found,
        // the lookup is tried again on the next call.
        if (_ADS == null) {
            GameObject _AdOB = GameObject.Find(MyCommon._AdObjectName);
            if (_AdOB != null) {
                _ADS = _AdOB.GetComponent<AdsNetwork>();
                _ADS.callShowAd(0.5f);
            }
        }
        ldbID = MyCommon._LDBPrefix + MyCommon.playingGame.ToString();
        int bestScore = MyUtils.GetSaveInt(ldbID, 0);
        bScore.text = "best: " + bestScore.ToString();

        if (theScore <= 0) {
            cScore.text = "NO SCORE";
        } else {
            cScore.text = "score: " + theScore.ToString();

            int cStar = MyUtils.CalculateBestStar(MyCommon.playingGame, theScore);
        
            // Stars 0 to cStar-1 are switched on. For example, cStar 2 with three stars lights the
            // first two. Stars are never switched off here.
            for (int starCount = 0; starCount < _Stars.Length; starCount++) {
                if (cStar > starCount) {
                    _Stars[starCount].SetActive(true);
                }
            }
            if (theScore > bestScore) {
                bScore.text = "new best score";
                MyUtils.UpdateSaveInt(ldbID, theScore);
                GameServices.ReportScore(theScore, ldbID, null);
            }

            // Only a result worth two or more stars can count toward a daily mission.
            if (cStar >= 2) {
                GameObject _DLM = GameObject.Find(MyCommon._DailyMissionName);
                if (_DLM != null) {
                    bool completed = _DLM.GetComponent<DailyMission>().AMissionCompleted(MyCommon.playingGame);

                    if (completed) {
                        _DLCompletion.SetActive(true);
                    }
                }
            }
        }
        
    }

    public void clickLeaderBoard() {
        GameServices.ShowLeaderboardUI(ldbID);
    }
}
