/*
 * Controls the home scene. On the first visit in a run, Start creates the persistent ad, promo and
 * daily-mission objects, which survive scene loads; later visits find the daily-mission object by
 * name. When all games are unlocked, Start may show the daily-mission dialog and plays a random
 * song, then fades in the main menu. Button handlers switch between menu panels with fades or load
 * a game scene behind a loading panel. playingGame is set before the load so the next scene knows
 * which game was picked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;
using DG.Tweening;

public class HomeControl : MonoBehaviour {
    public GameObject _MainMenu, _Loading, _PRFPromo, _PRFAd, _PRFDaily, _GRGoodies, _GRQuest, _GRCollection;
    public DailyMission dmManager;
    public DailyDisplay dlDisplay;
    public CollectionManager cManager;

    // Start is called before the first frame update
    void Start() {
        // Time scale is set back to 1 so the WaitForSeconds delays and fades used here run at
        // normal speed.
        Time.timeScale = 1f;
        // The static flag stops duplicate persistent objects from being created when the home
        // scene loads again.
        if (!MyCommon._CreatedGlobalOBJ) {
            CreateGeneralObj(_PRFAd, MyCommon._AdObjectName);
            CreateGeneralObj(_PRFPromo, MyCommon._PromoObjectName);
            GameObject _PDLY = CreateGeneralObj(_PRFDaily, MyCommon._DailyMissionName);
            dmManager = _PDLY.GetComponent<DailyMission>();
            dmManager.CallInit();
            
            MyCommon._CreatedGlobalOBJ = true;
        } else {
            GameObject _DLM = GameObject.Find(MyCommon._DailyMissionName);
            dmManager = _DLM.GetComponent<DailyMission>();
        }
        dlDisplay.dmControl = dmManager;
        // While any game is locked, daily missions and the background song are skipped.
        if (MyUtils.AllGameAreUnlock()) {
            int CollectionProgress = MyUtils.GetSaveInt(MyCommon._CollectionProgressKey, 0);
            // Once collection progress reaches the number of groups, the daily button is hidden
            // and no mission checks run.
            if (CollectionProgress >= MyCommon._AllGroup.Length) {
                dlDisplay.hBTN.SetActive(false);
            } else {
                bool newMission = dmManager.NewMissionsForToday();
                if (newMission && MyUtils.AllGameAreUnlock()) {
                    dlDisplay.CallShowDialog();
                }
                dlDisplay.CheckShowInHome();
            }
            
            // The random index is in the range 0 to song count minus 1, because Random.Range with
            // int arguments excludes its upper bound.
            int _sID=Random.Range(0,MyCommon._AllSongs.Length);
            GetComponent<AudioSource>().clip = MyCommon.ASongFromResource(_sID);
            GetComponent<AudioSource>().Play();
        }
        ALlContainerHiden();
        AContainerFade(true, _MainMenu);
    }

    public void ClickGameShow() {
        _MainMenu.SetActive(false);
        StartCoroutine(LetsGoToAnotherScene("GameShow"));
    }

    public void ClickAGroup(int gID) {
        if (MyUtils.AllGameAreUnlock()) {
            if (gID == 0) {
                StartCoroutine(FromFadeInToFadeOut(_MainMenu, _GRGoodies));
            } else if (gID == 1) {
                StartCoroutine(FromFadeInToFadeOut(_MainMenu, _GRQuest));
            } else if (gID == 2) {
                _MainMenu.SetActive(false);
                _GRCollection.SetActive(true);
                cManager.CallShowTheList();
            }
        } else {
            NativeUI.AlertPopup.Alert("Locked!", "Reach question 5 in Game Show to unlock");
        }
    }

    public void ClickCloseGroup(GameObject currentGroup) {
        StartCoroutine(FromFadeInToFadeOut(currentGroup, _MainMenu));
    }

    public void ClickPlayAGame(int gid) {
        string sName = "GM" + gid.ToString();
        // Games 1 and 4 share scene GM0 with game 0, and GameSong picks its mode from playingGame.
        // Other ids load their own scene; for example, gid 2 loads GM2.
        if (gid == 1 || gid == 4) {
            sName = "GM0";
        }
        MyCommon.playingGame = gid;
        ALlContainerHiden();
        StartCoroutine(LetsGoToAnotherScene(sName));
    }

    IEnumerator FromFadeInToFadeOut(GameObject firstOB, GameObject secondOB) {
        firstOB.GetComponent<CanvasGroup>().DOFade(0f, 1f);
        // The first panel is switched off 0.6 s into its 1 s fade-out, and then the second panel
        // starts its fade-in.
        yield return new WaitForSeconds(0.6f);
        firstOB.SetActive(false);
        secondOB.SetActive(true);
        secondOB.GetComponent<CanvasGroup>().DOFade(1f, 1f);
    }

    IEnumerator LetsGoToAnotherScene(string sName) {
        ALlContainerHiden();
        _Loading.SetActive(true);
        // Waiting for the end of the frame lets the loading panel draw before the scene load
        // begins.
        yield return new WaitForEndOfFrame();
        MyUtils.toAScene(sName);
    }

    void Update() {
        // Escape quits the app only while the main menu is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && this._MainMenu.activeSelf) {
            Application.Quit();
        }
    }

    void AContainerFade(bool fin, GameObject thatCT) {
        if (fin) {
            // Alpha is set to 0 before activation so the panel fades in from fully transparent.
            thatCT.GetComponent<CanvasGroup>().alpha = 0f;
            thatCT.SetActive(true);
            thatCT.GetComponent<CanvasGroup>().DOFade(1f, 1f);
        } else {
            thatCT.GetComponent<CanvasGroup>().DOFade(0f, 1f);
        }
    }

    void ALlContainerHiden() {
        _MainMenu.SetActive(false);
        _Loading.SetActive(false);
        _GRCollection.SetActive(false);
        _GRGoodies.SetActive(false);
        _GRQuest.SetActive(false);
    }

    GameObject CreateGeneralObj(GameObject thePRF, string theName) {
        GameObject theNOB = Instantiate(thePRF);
        // The instance is renamed so that GameObject.Find, as used here and in FreeOver, can
        // locate it by the shared name.
        theNOB.name = theName;
        DontDestroyOnLoad(theNOB);
        return theNOB;
    }

}
