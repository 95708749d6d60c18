/*
 * Drives the home button badge and the daily missions dialog from DailyMission's state. Both only
 * work once MyUtils.AllGameAreUnlock holds; until then the dialog call shows a locked alert.
 * Clicking an unfinished mission closes the dialog and starts its game through HomeControl.
 */
using UnityEngine;
using UnityEngine.UI;

using EasyMobile;

public class DailyDisplay : MonoBehaviour
{
    public HomeControl  hControl;
    public DailyMission dmControl;

    public GameObject hBTN;
    public GameObject hIndi;
    public GameObject _DialogCTN;
    public Text hRemain;    
    public Text[] _txtMissions;
    
    public GameObject[] _IconPlay;
    public GameObject[] _IconCompletes;
    
    private string currentLoading;
    private string currentFileName;
    private Texture2D currentTexture;
    
    public void CheckShowInHome()
    {
        if (MyUtils.AllGameAreUnlock())
        {
            hBTN.SetActive(true);

            // RemainMissionNumb reads myCompletion, so DailyMission.NewMissionsForToday must
            // already have filled it.
            int hRemainN = dmControl.RemainMissionNumb();

            if (hRemainN > 0)
            {
                hRemain.text = hRemainN.ToString();
                hIndi.SetActive(true);
            }
            else
            {
                hIndi.SetActive(false);
            }
        }
    }

    public void CallShowDialog()
    {
        if (MyUtils.AllGameAreUnlock())
        {
            // Each mission's stored game ID selects its title from this table by position.
            string[] allNames = new string[] { "Song Guess", "The Voice", "Golden Group", "Sunbae", "Intro", "Reverse", "Cocktail" };
            
            for (int a = 0; a < _txtMissions.Length; a++)
            {
                _txtMissions[a].text = "Get 2 stars in the game " + allNames[dmControl.myMissionGameID[a]];

                if (dmControl.myCompletion[a])
                {
                    _IconPlay[a].SetActive(false);
                    _IconCompletes[a].SetActive(true);
                }
                else
                {
                    _IconPlay[a].SetActive(true);
                    _IconCompletes[a].SetActive(false);
                }
            }

            _DialogCTN.SetActive(true);
        }
        else
        {
            NativeUI.AlertPopup.Alert("Locked!", "Reach question 5 in Game Show to unlock");            
        } 
    }

    public void ClickOnMission(int theOrder)
    {
        // Clicks on missions already completed today do nothing.
        if (!dmControl.myCompletion[theOrder])
        {
            _DialogCTN.SetActive(false);
            hControl.ClickPlayAGame(dmControl.myMissionGameID[theOrder]);
        }        
    }
}
