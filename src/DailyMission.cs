/*
 * Keeps three daily missions, each tied to a game ID, and saves them against today's date string.
 * CallInit must run first to set today's yyyyMMdd string and read the saved collection progress.
 * NewMissionsForToday then either reloads the saved IDs and completion flags, when the saved
 * creation date is today, or shuffles and saves a fresh set. AMissionCompleted marks the matching
 * mission done, stamps its completion date and raises the collection progress that unlocks
 * collection tiles.
 */
using UnityEngine;

public class DailyMission : MonoBehaviour
{
    private const int amountOfMission = 3;
    private const string _KLastCreation = "LastDayMissionsCreated";
    private const string _KLastCompletion = "LastDayICompleted";
    private const string _KMissionGameIDs = "MissionGameID_";

    private int unlockProgress = 0;
    private int totalReward = 88;

    /// <summary>
    /// This pool is shuffled on each new day, and its first three entries become the day's
    /// missions.
    /// </summary>
    private int[] avaiGameIDs = RandomizeGlobal.CreatAnSimpleIntArray(6);

    public int[] myMissionGameID;
    public bool[] myCompletion;

    private bool missionsAreReady = false;
    private string todayString;

    private DailyDisplay dlDisplay;
    public void CallInit()
    {
        todayString = CheckDate();
        unlockProgress = MyUtils.GetSaveInt(MyCommon._CollectionProgressKey, 0);       
    }

    public bool NewMissionsForToday()
    {
        bool itsANewDay = false;

        myMissionGameID = new int[amountOfMission];
        myCompletion = new bool[amountOfMission];
        // The default date has month 00, which yyyyMMdd formatting never produces, so a first run
        // always creates missions.
        string lastCreation = MyUtils.GetSaveString(_KLastCreation, "20180000");

        if (todayString == lastCreation)
        {
            for (int a=0; a<amountOfMission; a++)
            {
                string tempKey = _KMissionGameIDs + a.ToString();
                myMissionGameID[a] = MyUtils.GetSaveInt(tempKey, 0);
                // Completion is rebuilt from each slot's saved completion date rather than saved
                // as a flag.
                myCompletion[a] = ThisMissionIsCompleted(a);
            }
        }
        else
        {
            //Ony every new day, new mission
            avaiGameIDs = RandomizeGlobal.ShuffleInt(avaiGameIDs);

            for (int a=0; a<amountOfMission; a++)
            {
                myMissionGameID[a] = avaiGameIDs[a];
                string tempKey = _KMissionGameIDs + a.ToString();
                MyUtils.UpdateSaveInt(tempKey, myMissionGameID[a]);
                myCompletion[a] = false;
            }

            MyUtils.UpdateSaveString(_KLastCreation, todayString);
            itsANewDay = true;
        }

        missionsAreReady = true;
        return itsANewDay;
    }

    public bool AMissionCompleted(int gID)
    {
        bool haveAMission = false;

        // Before NewMissionsForToday runs, no completion is counted.
        if (missionsAreReady)
        {            
            for (int a=0; a<myMissionGameID.Length; a++)
            {

                // Only the first slot holding this game ID is checked, and the loop stops there
                // whether or not it was already done.
                if (gID == myMissionGameID[a])
                {                    
                    bool isCompleted = ThisMissionIsCompleted(a);
                    if (!isCompleted)
                    {
                        myCompletion[a] = true;
                        string tempKey = _KLastCompletion + a.ToString();
                        MyUtils.UpdateSaveString(tempKey, todayString);
                        // The count grows from the value read in CallInit, so each completion
                        // unlocks one more collection tile; for example, a saved 4 becomes 5.
                        unlockProgress++;
                        MyUtils.UpdateSaveInt(MyCommon._CollectionProgressKey, unlockProgress);
                        haveAMission = true;
                    }
                    break;
                }
            }
        }

        return haveAMission;
    }

    public int RemainMissionNumb()
    {
        int remainM = 0;

        // myCompletion is null until NewMissionsForToday runs, so this call must come after it.
        for (int a=0; a< myCompletion.Length; a++)
        {
            if (!myCompletion[a])
            {
                remainM++;
            }
        }

        return remainM;
    }

    private bool ThisMissionIsCompleted(int order)
    {
        bool isCompleted = false;
        string tempKey = _KLastCompletion + order.ToString();
        // A date from any earlier day, or the default that never matches, reads as not completed.
        // This is how missions reopen each day.
        string lastCompletion = MyUtils.GetSaveString(tempKey, "20160000");

        if (lastCompletion == todayString)
        {
            isCompleted = true;
        }

        return isCompleted;
    }

    public string CheckDate()
    {
        // This uses the device's local time, so the mission day rolls over at local midnight.
        return System.DateTime.Now.ToString("yyyyMMdd");
    }

}//End
