/*
 * Builds and shows a collection of band tiles grouped by debut year, plus a details panel for the
 * chosen band. The first CallShowTheList starts BuildTheList, which waits a frame and then runs
 * RunInitLib. RunInitLib loads the years and descriptions and creates the tiles and year sections.
 * BuildTheList then puts each tile under its year, sizes the sections and the scroll content, and
 * calls ShowAsProgress. Later calls go straight to ShowAsProgress, which unlocks tiles by the
 * saved collection progress.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CollectionManager : MonoBehaviour
{
    public GameObject _CTNList;
    public GameObject _CTNDetails;
    public GameObject _Loading;
    public GameObject yContainer;
    
    private TextAsset assGroups = null;
    private bool libInit = false;
    private bool theListWasCreated = false;

    private int[] dbYear;
    private string[] bandDescription;

    private List<GameObject> allBand;
    private List<GameObject> allYear;

    public Text dtName;
    public Text dtDes;
    public Image dtPhoto;
    public ScrollRect dtScrollRect;
    private string dtSearchString = string.Empty;

    public GameObject PRFBand;
    public GameObject PRFYear;
    
    public void CallShowTheList()
    {
        _CTNDetails.SetActive(false);
        _CTNList.SetActive(false);

        // Until the build coroutine finishes, the loading panel stands in for the list. After
        // that, only lock states are refreshed.
        if (!theListWasCreated)
        {
            _Loading.SetActive(true);
            StartCoroutine(BuildTheList());
        }
        else
        {
            ShowAsProgress();
        }        
    }

    public void ShowDetails(Sprite bPhoto, string bName, int bID)
    {
        dtPhoto.sprite = bPhoto;

        dtName.text = bName;
        // bID is the tile's index. The same index points into _AllGroup, dbYear and the AGROUP
        // blocks, so name and description line up.
        dtDes.text = bandDescription[bID];
        
        _CTNDetails.SetActive(true);
        _CTNList.SetActive(false);
        // A value of 1 scrolls back to the top, because this panel is reused for every band.
        dtScrollRect.verticalNormalizedPosition = 1;
        // The link is only built here and is opened later by ClickSearchTop.
        dtSearchString = "https://www.google.com.vn/search?q=" + WWW.EscapeURL(bName + "+top+songs");
    }

    public void ClickSearchTop()
    {
        MyUtils.toURL(dtSearchString);
    }

    private void ShowAsProgress()
    {
        // Progress rises by one for each daily mission DailyMission completes, and it unlocks
        // tiles by list position. With a progress of 3, tiles 0 to 2 become clickable and the rest
        // stay locked.
        int uProgress = MyUtils.GetSaveInt(MyCommon._CollectionProgressKey, 0);
        for (int a = 0; a < allBand.Count; a++)
        {
            if (a < uProgress)
            {
                allBand[a].GetComponent<CLBand>()._Lock.SetActive(false);
                // The real photo is loaded only when a tile unlocks, so locked tiles keep the
                // prefab's image.
                allBand[a].GetComponent<CLBand>().myPhoto.sprite = MyCommon.AGroupFromResource(allBand[a].GetComponent<CLBand>().myID);
                allBand[a].GetComponent<Button>().interactable = true;
                
            }
            else
            {
                allBand[a].GetComponent<CLBand>()._Lock.SetActive(true);
                allBand[a].GetComponent<Button>().interactable = false;
            }
        }
        _CTNList.SetActive(true);
    }

    IEnumerator BuildTheList()
    {        
        // Waiting until the end of the frame lets the loading panel draw before the synchronous
        // setup below runs.
        yield return new WaitForEndOfFrame();
        RunInitLib();
        float yForScoller = 0;

        for (int a = 0; a < allYear.Count; a++)
        {               
            CLYear cyear = allYear[a].GetComponent<CLYear>();
            int year = cyear.myYear;
            int faceNumb = 0;

            // The loop relies on dbYear being sorted ascending: it takes tiles whose year matches,
            // and the first larger year ends the section. For {2015,2015,2016}, 2015 takes tiles 0
            // and 1 and stops at index 2.
            for (int b = 0; b < dbYear.Length; b++)
            {
                if (year == dbYear[b])
                {
                    allBand[b].transform.SetParent(cyear.bandParent, false);
                    faceNumb++;
                }

                // The newest year never meets a larger year, so its section ends at the last entry.
                if (year < dbYear[b] || b == dbYear.Length - 1)
                {
                    // Height is 230 for up to two tiles and grows by 180 for each further row of
                    // two. For example, 5 tiles give 230 + (4/2)*180 = 590, and 3 or 4 tiles give
                    // 410.
                    float mHeight = 230f;

                    if (faceNumb > 2)
                    {
                        //One extra row
                        mHeight += ((faceNumb - 1) / 2) * 180;
                    }

                    cyear.myRect.sizeDelta = new Vector2(cyear.myRect.sizeDelta.x, mHeight);
                    yForScoller += mHeight;
                    break;
                }
            }
        }

        RectTransform sRect = yContainer.GetComponent<RectTransform>();
        // The scroll content height is the sum of all section heights, so every section can be
        // reached by scrolling.
        sRect.sizeDelta = new Vector2(sRect.sizeDelta.x, yForScoller);

        _Loading.SetActive(false);
        theListWasCreated = true;
        ShowAsProgress();
    }

    private void RunInitLib()
    {

        // Each part is built only while still null, so this setup runs once per component.
        if (!libInit)
        {
            //The DB for the whole year and faces of each group
            if (dbYear == null)
            {
                dbYear = MyCommon._AllDebut;
            }

            if (bandDescription == null)
            {
                //Read the text in the database groupinfo.txt
                assGroups = Resources.Load("groupinfo") as TextAsset;
                // The file is read line by line. A line reading exactly AGROUP starts the next
                // group's block, and every other line is added with a newline to the current
                // block.
                List<string> allLine = new List<string>();

                using (StringReader reader = new StringReader(assGroups.text))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        allLine.Add(line);
                    }
                }
                // The array is sized by group count, with one entry per AGROUP block.
                bandDescription = new string[MyCommon._AllGroup.Length];

                // order starts at -1 so the first marker moves it to 0. In C#, += on a null entry
                // starts from an empty string, so AGROUP, A, B, AGROUP, C gives "A\nB\n" and
                // "C\n".
                int order = -1;

                for (int a = 0; a < allLine.Count; a++)
                {
                    if (allLine[a] == "AGROUP")
                    {
                        order++;
                    }
                    else
                    {
                        bandDescription[order] += allLine[a] + "\n";
                    }
                }
            }

            //List of faces
            if (allBand == null)
            {
                allBand = new List<GameObject>();

                // One tile is created per dbYear entry. The tiles are left unparented here, and
                // BuildTheList places them under their years.
                for (int a = 0; a < dbYear.Length; a++)
                {
                    GameObject oBand = Instantiate(PRFBand);
                    CLBand cBand = oBand.GetComponent<CLBand>();

                    cBand.myID = a;
                    cBand.myName.text = MyCommon._AllGroup[a];
                    cBand.cManager = this.gameObject.GetComponent<CollectionManager>();
                    allBand.Add(oBand);
                }
            }

            //List of the year
            if (allYear == null)
            {
                allYear = new List<GameObject>();

                int lastYear = 0;

                // A new section starts whenever the year differs from the previous entry. Sorted
                // input therefore gives one section per distinct year, in ascending order.
                for (int a=0; a<dbYear.Length; a++)
                {
                    if (dbYear[a] != lastYear)
                    {
                        GameObject oYear = Instantiate(PRFYear);
                        oYear.name = dbYear[a].ToString();
                        oYear.transform.SetParent(yContainer.transform, false);
                        CLYear cYear = oYear.GetComponent<CLYear>();

                        cYear.myYear = dbYear[a];
                        cYear.myNumb.text = dbYear[a].ToString();
                        allYear.Add(oYear);
                        lastYear = dbYear[a];
                    }
                }
            }

            libInit = true;
        }
    }
}
