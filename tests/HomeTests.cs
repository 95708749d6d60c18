/*
 * Checks the home screen and the objects around it: the panels and their locks, the global objects
 * made only once, daily missions kept per day, the collection of groups by year, promotions
 * fetched from a URL served by the test and then cached, ads with their delay and reward, and the
 * common buttons. Each test starts a session, often sets saved values through MyUtils and restarts
 * so that the home screen reads them. It then taps methods by object name and checks active
 * objects, texts and printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class HomeTests
{
    /// <summary>
    /// Counts every object of that name that Host lists, so duplicates show up as counts above 1.
    /// </summary>
    static int Count(string name) => Host.Objects().Count(g => g.name == name);

    [Fact]
    public void HomeMakesTheGlobalObjectsOnceAndOpensItsPanels()
    {
        Start();
        Do("wait 0.1");
        Assert.Equal(1f, Get<CanvasGroup>("MainMenu").alpha);
        // Before the unlock condition is met, group 0 only raises the lock alert and the daily
        // button stays hidden.
        Assert.Contains("alert: Locked! Reach question 5 in Game Show to unlock", Do("tap HomeControl ClickAGroup 0"));
        Assert.False(Active("DailyButton"));
        MyUtils.UnlockCondiMeet();
        Do("tap HomeControl ClickAGroup 1", "wait 1");
        Assert.True(Active("Quests"));
        Assert.False(Active("MainMenu"));
        Do("tap HomeControl ClickCloseGroup Quests", "wait 1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("Quests"));
        Do("tap HomeControl ClickAGroup 0", "wait 1");
        Assert.True(Active("Goodies"));
        // Back from an open panel must not quit the application.
        Do("back");
        Assert.False(Host.quit);

        Do("tap HomeControl ClickPlayAGame 2", "wait 1", "tap UICommon ClickQuit");
        Assert.Contains("plays Songs/m", Do("wait 1"));
        // After a game and a return home, each global object must still exist exactly once.
        foreach (string global in new[] { MyCommon._AdObjectName, MyCommon._PromoObjectName, MyCommon._DailyMissionName })
        {
            Assert.Equal(1, Count(global));
        }
        // Back on the home screen itself quits.
        Do("back");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DailyMissionsStartTheirGameAndCountOncePerDay()
    {
        Start();
        MyUtils.UnlockCondiMeet();
        Restart();
        DailyMission missions = Get<DailyMission>("DailyMission");
        int[] ids = missions.myMissionGameID.ToArray();
        // The three daily missions name three different games.
        Assert.Equal(3, ids.Distinct().Count());
        Assert.True(Active("Dialog"));
        Assert.Equal("3", Text("Remain"));
        string[] names = { "Song Guess", "The Voice", "Golden Group", "Sunbae", "Intro", "Reverse", "Cocktail" };
        Assert.Equal("Get 2 stars in the game " + names[ids[0]], Text("Mission0"));

        Do("tap DailyDisplay ClickOnMission 0", "wait 1");
        Assert.Equal(ids[0], MyCommon.playingGame);
        FreeOver over = Any<FreeOver>("FreeOver");
        over.gameObject.SetActive(true);
        // A score of 20 gives the two stars the mission asks for.
        over.CallOver(20);
        Assert.True(Active("MissionCompleted"));
        Do("tap UICommon ClickQuit", "wait 1");
        Assert.False(Active("Dialog"));
        Assert.Equal("2", Text("Remain"));
        Do("tap DailyDisplay CallShowDialog");
        Assert.True(Active("Dialog"));
        Assert.Equal(new[] { "Completed", "Play", "Play" }, Enumerable.Range(0, 3).Select(a => Active("Mission" + a + "/Completed") ? "Completed" : "Play"));

        // The same day: the same missions, and a mission counts once.
        Restart();
        missions = Get<DailyMission>("DailyMission");
        Assert.Equal(ids, missions.myMissionGameID);
        Assert.False(Active("Dialog"));
        Assert.True(missions.myCompletion[0]);
        Assert.False(missions.AMissionCompleted(ids[0]));
        Assert.Equal(1, MyUtils.GetSaveInt(MyCommon._CollectionProgressKey));

        // A new day: new missions and the dialog.
        MyUtils.UpdateSaveString("LastDayMissionsCreated", "20200101");
        Restart();
        Assert.True(Active("Dialog"));
        Assert.Equal(3, Get<DailyMission>("DailyMission").RemainMissionNumb());
    }

    [Fact]
    public void CollectionShowsTheGroupsByYearUnlockedByProgress()
    {
        Start();
        MyUtils.UnlockCondiMeet();
        // A collection progress of 3 leaves the first three bands unlocked and locks the fourth.
        MyUtils.UpdateSaveInt(MyCommon._CollectionProgressKey, 3);
        Restart();
        Do("tap HomeControl ClickAGroup 2", "wait 0.5");
        Assert.Equal(10, Host.Objects().Count(g => g.GetComponent<CLYear>() != null));
        CLYear year = Get<CLYear>("2009");
        Assert.Equal("2009", year.myNumb.text);
        // The first year shown is 2009, and its height (770) differs from the last one's (230).
        // The Years container's height is the sum of all year heights.
        Assert.Equal(770f, year.myRect.sizeDelta.y);
        CLYear[] years = Host.Objects().Select(g => g.GetComponent<CLYear>()).Where(y => y != null).ToArray();
        Assert.Equal(230f, years.Last().myRect.sizeDelta.y);
        Assert.Equal(years.Sum(y => y.myRect.sizeDelta.y), Get<RectTransform>("Years").sizeDelta.y);
        CLBand[] bands = Host.Objects().Select(g => g.GetComponent<CLBand>()).Where(b => b != null).ToArray();
        // A band's year is the parent of its parent transform.
        Assert.Equal(new[] { "Davichi", "Shinee", "2AM", "2PM", "U-Kiss" }, bands.Where(b => b.transform.parent.parent.name == "2008").Select(b => b.myName.text));
        Assert.Equal(39, bands.Length);
        Assert.Equal(new[] { false, false, false, true }, bands.Take(4).Select(b => b._Lock.activeSelf));
        Assert.False(bands[3].GetComponent<Button>().interactable);
        Assert.Equal("Group/gr2", bands[2].myPhoto.sprite.name);

        Do("tap Band(Clone)#2 PickMe");
        Assert.True(Active("Details"));
        Assert.Equal("SS501", Text("DetailName"));
        Assert.Equal("SS501 debuted in 2005.\n", Text("DetailText"));
        Assert.Equal("open URL https://www.google.com.vn/search?q=SS501%2Btop%2Bsongs\n", Do("tap CollectionManager ClickSearchTop"));
        Do("tap CollectionManager CallShowTheList");
        Assert.False(Active("Details"));
        // A locked band's button is not interactable, so the tap reports that instead of opening
        // details.
        Assert.Contains("not interactable", Do("tap Band(Clone)#4 PickMe"));
        Assert.Contains("alert: Locked! Complete daily missions to unlock", Do("tap Lock#1 ClickLock"));

        // Raising the progress to 4 and reopening the panel unlocks the fourth band without adding
        // more band objects.
        MyUtils.UpdateSaveInt(MyCommon._CollectionProgressKey, 4);
        Do("tap HomeControl ClickCloseGroup Collection", "wait 1", "tap HomeControl ClickAGroup 2");
        Assert.False(bands[3]._Lock.activeSelf);
        Assert.Equal(39, Count("Band(Clone)"));
    }

    static string PromoFolder()
    {
        string folder = AppContext.BaseDirectory;
        // Walks up from the test's build folder until it finds the folder that holds stubs/promo.
        while (!Directory.Exists(Path.Combine(folder, "stubs", "promo")))
        {
            folder = Path.GetDirectoryName(folder);
        }
        return Path.Combine(folder, "stubs", "promo");
    }

    [Fact]
    public void PromotionsAreFetchedCachedAndShownInTurn()
    {
        // The served URL answers "/" with a single byte and any other path with the promo folder's
        // file of that path.
        string url = Serve(path => path == "/" ? new byte[] { 1 } : File.Exists(PromoFolder() + path) ? File.ReadAllBytes(PromoFolder() + path) : null);
        Start(url);
        MyPromotion promo = Get<MyPromotion>("MyPromotion");
        Assert.True(promo.imInited);
        Assert.Equal(3, promo._IMGName.Length);
        // Each of the three banners is cached as Ads/<name>.jpg under the data path.
        Assert.All(promo._IMGName, n => Assert.True(File.Exists(Path.Combine(DataPath, "Ads", n + ".jpg"))));

        Do("tap HomeControl ClickPlayAGame 5", "wait 1", "tap UICommon ClickQuit", "wait 1");
        Assert.Equal("480x160", Get<Image>("Banner").sprite.name);
        // MyAdShow minus 1 is the index of the banner just shown, whose Android link the tap
        // opens.
        int shown = MyUtils.GetSaveInt("MyAdShow") - 1;
        Assert.Equal("open URL " + promo._lAndroid[shown] + "\n", Do("tap MyAd pickMe"));
        Do("tap HomeControl ClickPlayAGame 5", "wait 1", "tap UICommon ClickQuit", "wait 1");
        // After another visit the banner index is (shown + 2) % 3. For example, shown 1 gives link
        // 0.
        Assert.Equal("open URL " + promo._lAndroid[(shown + 2) % 3] + "\n", Do("tap MyAd pickMe"));

        // The next start reads the banners from the cache.
        Restart();
        Assert.NotNull(Get<MyPromotion>("MyPromotion")._Photos[2]);
    }

    [Fact]
    public void APromotionNamedOutsideItsFolderIsSkipped()
    {
        // The first entry names a file one folder up, and the second one inside the Ads folder.
        string list = "[{\"ImageName\":\"../outside\",\"ImageLink\":\"https://ads.example/banner0.png\",\"Android\":\"a\",\"iOS\":\"b\"},"
            + "{\"ImageName\":\"inside\",\"ImageLink\":\"https://ads.example/banner1.png\",\"Android\":\"c\",\"iOS\":\"d\"}]";
        string url = Serve(path => path == "/exec" ? System.Text.Encoding.UTF8.GetBytes(list) : path == "/" ? new byte[] { 1 } : File.ReadAllBytes(PromoFolder() + path));
        Start(url);
        MyPromotion promo = Get<MyPromotion>("MyPromotion");
        // Only the entry whose name stays inside the folder gets a photo and a file.
        Assert.Null(promo._Photos[0]);
        Assert.NotNull(promo._Photos[1]);
        Assert.False(File.Exists(Path.Combine(DataPath, "outside.jpg")));
        Assert.True(File.Exists(Path.Combine(DataPath, "Ads", "inside.jpg")));
    }

    class RewardReceiver : MonoBehaviour
    {
        public int rewards;

        /// <summary>
        /// Private and parameterless. The test checks that it runs once when a rewarded video plays
        /// with this object set as _GetRewardOBJ.
        /// </summary>
        void WatchRewardSuccess() => rewards++;
    }

    [Fact]
    public void AdsShowAfterTheirDelayAndRewardsReachTheirObject()
    {
        Start();
        AdsNetwork ads = Get<AdsNetwork>(MyCommon._AdObjectName);
        // An ad asked for with a 0.5 s delay is absent at 0.3 s and shown by 0.6 s.
        Assert.DoesNotContain("ad:", Do("tap Adnetworks callShowAd 0.5", "wait 0.3"));
        Assert.Contains("ad: interstitial", Do("wait 0.3"));
        // Without a reward object, the rewarded video only prints its line.
        Assert.Equal("ad: rewarded\n", Do("tap Adnetworks PlayRewardVideo"));
        ads._GetRewardOBJ = new GameObject("Receiver");
        RewardReceiver receiver = ads._GetRewardOBJ.AddComponent<RewardReceiver>();
        Do("tap Adnetworks PlayRewardVideo");
        Assert.Equal(1, receiver.rewards);
    }

    [Fact]
    public void CommonButtonsGoHomeToTheNextLevelAndToAUrl()
    {
        Start();
        Play(2);
        // Next level from game 2 asks for scene LV3, which cannot be loaded here. The game id
        // still becomes 3, and GameGroup stays active.
        Assert.Contains("Scene 'LV3' couldn't be loaded", Do("tap UICommon ClickNextLevel", "wait 0.1"));
        Assert.Equal(3, MyCommon.playingGame);
        Assert.True(Active("GameGroup"));
        Assert.Equal("open URL https://example.org/\n", Do("tap UICommon ClickURL https://example.org/"));
        Do("tap UICommon ClickQuit", "wait 0.1");
        Assert.True(Active("HomeControl"));
    }
}
