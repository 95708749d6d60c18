/*
 * Opens each of the seven mini-games from home by index and plays them through Session's taps and
 * waits, reading the games' private fields to know the right choice. PlayTimedRound drives the
 * timed games: it starts the round, answers whenever canAnswer is set and polls every half second
 * until the FreeOver end panel shows. The other tests drive the reverse and cocktail rounds by
 * hand. They also call FreeOver.CallOver directly to check scores, stars, bests and mission
 * credit, and work the TimerControl's pause and penalties.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class GamesTests
{
    /// <summary>
    /// Answers each question of a timed round as it comes, rightly for the first wrongAfter, until
    /// the end panel shows; returns the number answered rightly.
    /// </summary>
    static int PlayTimedRound(MonoBehaviour game, string answer, Func<int> rightChoice, int wrongAfter = int.MaxValue)
    {
        Do("tap " + game.name + " StartTheGame");
        int right = 0;
        // Polls every half second. Only one answer is tapped per poll, and only while the game
        // accepts answers.
        while (!Active("FreeOver"))
        {
            if (Field<bool>(game, "canAnswer"))
            {
                // A wrong tap uses (choice + 1) % 3, which differs from choice for each of 0 to 3.
                // For example, 2 gives 0 and 3 gives 1.
                bool now = right < wrongAfter;
                int choice = rightChoice();
                Do("tap " + game.name + " " + answer + " " + (now ? choice : (choice + 1) % 3));
                right += now ? 1 : 0;
            }
            Do("wait 0.5");
        }
        Do("wait 0.5");
        return right;
    }

    [Fact]
    public void EachGameOpensFromHome()
    {
        Start();
        // The index is the game's id. Ids 0, 1 and 4 share the GameSong controller.
        var controllers = new[] { "GameSong", "GameSong", "GameGroup", "GameSunbae", "GameSong", "GameReverse", "GameCock" };
        for (int game = 0; game < 7; game++)
        {
            Play(game);
            Assert.Equal(game, MyCommon.playingGame);
            Assert.True(Active(controllers[game]));
            Assert.True(Active("Pregame"));
            // Quitting from a game must bring back the home screen before the next id is tried.
            Do("tap UICommon ClickQuit", "wait 1");
            Assert.True(Active("HomeControl"));
        }
        Do("tap HomeControl ClickGameShow", "wait 1");
        Assert.True(Active("GameShow"));
    }

    [Fact]
    public void SongGuessTheVoiceAndIntroAskFromTheirOwnLists()
    {
        Start();
        Play(0);
        Assert.Equal("Song Guess", Text("Name"));
        GameSong game = Get<GameSong>("GameSong");
        // Right answers the whole round from GameSong's private theCorrectSong. The count reached
        // in the round must fall between 20 and 50.
        int right = PlayTimedRound(game, "UserAnswerSongVoice", () => Right(game._ATxts, Field<string>(game, "theCorrectSong")));
        Assert.InRange(right, 20, 50);
        Assert.Equal("score: " + right, Text("Score"));
        Assert.True(Active("Star2"));

        // The Voice (id 1) and Intro (id 4) reuse GameSong but draw their answers from the singer
        // and intro lists and play clips from their own folders.
        foreach (var (id, name, list, clip) in new[] { (1, "TheVoice", MyCommon._AllSingers, "Songs/m"), (4, "Intro", MyCommon._AlLIntro, "Intro/i") })
        {
            Do("tap UICommon ClickQuit", "wait 1");
            Play(id);
            Assert.Equal(name, Text("Name"));
            game = Get<GameSong>("GameSong");
            Do("tap GameSong StartTheGame");
            Assert.Contains("plays " + clip, Do("wait 0.5"));
            Assert.All(game._ATxts, t => Assert.Contains(t.text, list));
            // The four answer texts must all differ.
            Assert.Equal(4, game._ATxts.Select(t => t.text).Distinct().Count());
        }
    }

    [Fact]
    public void GoldenGroupNamesTheGroupOfThePhoto()
    {
        Start();
        Play(2);
        GameGroup game = Get<GameGroup>("GameGroup");
        int right = PlayTimedRound(game, "UserAnswer", () =>
        {
            string group = Field<string>(game, "theCorrectGroup");
            // The photo's sprite name ends in the index of the correct group in _AllGroup, so the
            // photo shows that group.
            Assert.Equal("Group/gr" + Array.IndexOf(MyCommon._AllGroup, group), game.thePhoto.sprite.name);
            return Right(game._ATxts, group);
        }, 3);
        Assert.Equal(3, right);
        Assert.Equal("score: 3", Text("Score"));
        Assert.True(Active("Star0"));
        Assert.False(Active("Star1"));
    }

    [Fact]
    public void SunbaeComparesTheDebutYears()
    {
        Start();
        Play(3);
        GameSunbae game = Get<GameSunbae>("GameSunbae");
        int right = PlayTimedRound(game, "UserAnswer", () =>
        {
            // From its ninth character on, each photo's sprite name is an index into _AllDebut,
            // which gives that photo's debut year.
            int[] years = game.sbPhoto.Select(p => MyCommon._AllDebut[int.Parse(p.sprite.name.Substring(8))]).ToArray();
            // The choice is 0 when the first year is earlier, 1 when the two are equal and 2
            // otherwise. For example, 2008 against 2005 gives 2.
            return years[0] < years[1] ? 0 : years[0] == years[1] ? 1 : 2;
        }, 6);
        Assert.Equal("score: " + right, Text("Score"));
        Assert.Equal(6, right);
    }

    [Fact]
    public void ReverseGoesOnUntilAWrongAnswer()
    {
        Start();
        Play(5);
        GameReverse game = Get<GameReverse>("GameReverse");
        Do("tap GameReverse StartTheGame");
        Assert.False(Active("Reversed"));
        // A second after the start, the clip plays backwards at pitch -1 from 9 s.
        Assert.Contains(" from 9 s at pitch -1", Do("wait 1"));
        Assert.True(Active("Reversed"));
        Do("tap GameReverse UserAnswerSongVoice " + Right(game._ATxts, Field<string>(game, "theCorrectSong")));
        // A right answer plays the normal song and shows Normal, and 3.5 s later round 2 begins.
        Assert.Contains("plays Songs/m", Do("wait 0.5"));
        Assert.True(Active("Normal"));
        Do("wait 3.5");
        Assert.Equal("round 2", Text("Round"));
        // A wrong answer in round 2 ends the game with the one earlier point.
        Do("tap GameReverse UserAnswerSongVoice " + (Right(game._ATxts, Field<string>(game, "theCorrectSong")) + 1) % 4, "wait 4");
        Assert.Equal("score: 1", Text("Score"));
    }

    [Fact]
    public void CocktailCountsTheSongsFoundAndEndsWithTheHearts()
    {
        Start();
        Play(6);
        GameCock game = Get<GameCock>("GameCock");
        Do("tap GameCock StartTheGame");
        // Splitting on the clip prefix gives one more piece than there are matches, so three songs
        // played means four pieces.
        Assert.Equal(3, Do("wait 1").Split("plays Songs/m").Length - 1);
        int[] picks = Field<int[]>(game, "cockCorrectPicks");
        Assert.All(picks, p => Assert.Contains(game.cockName[p].text, MyCommon._AllSongs));
        foreach (int pick in picks)
        {
            Do("tap GameCock UserPickCockOption " + pick);
        }
        Assert.True(Active("Submit"));
        Do("tap GameCock UserSubmitCock", "wait 10");
        Assert.Equal("score: 3", Text("Score"));

        // The picks are read again because the second round has new correct options.
        picks = Field<int[]>(game, "cockCorrectPicks");
        foreach (int pick in Enumerable.Range(0, 6).Where(p => !picks.Contains(p)))
        {
            Do("tap GameCock UserPickCockOption " + pick);
        }
        // Submitting only wrong options plays the wrong sound and takes the first heart, while the
        // score stays 3.
        Assert.Contains("plays wrong", Do("tap GameCock UserSubmitCock", "wait 12"));
        Assert.False(Active("Heart0"));
        Assert.Equal("score: 3", Text("Score"));
        Assert.True(Active("Star0"));
    }

    [Fact]
    public void EndPanelShowsScoreStarsAndBestAndCreditsAMission()
    {
        Start();
        // The unlock and restart make daily missions exist, so that the first mission's game can
        // be played.
        MyUtils.UnlockCondiMeet();
        Restart();
        int game = Get<DailyMission>("DailyMission").myMissionGameID[0];
        Play(game);
        FreeOver over = Any<FreeOver>("FreeOver");
        // The panel is switched on and CallOver called directly, so no round has to be played.
        over.gameObject.SetActive(true);
        over.CallOver(0);
        Assert.Equal("NO SCORE", Text("Score"));
        Assert.Equal("best: 0", Text("BestScore"));
        Assert.False(Active("Star0"));

        // The lowest score from 1 to 20 that CalculateBestStar rates two stars for this game.
        int twoStars = Enumerable.Range(1, 20).First(s => MyUtils.CalculateBestStar(game, s) == 2);
        over.CallOver(twoStars);
        Assert.Equal("new best score", Text("BestScore"));
        Assert.True(Active("Star1"));
        Assert.False(Active("Star2"));
        // Two stars in the mission's game complete the mission and raise the collection progress
        // to 1.
        Assert.True(Active("MissionCompleted"));
        Assert.Equal(1, MyUtils.GetSaveInt(MyCommon._CollectionProgressKey));
        Assert.Equal(twoStars, MyUtils.GetSaveInt("Leaderboard" + game));
        string printed = Do("wait 1");
        Assert.Contains("leaderboard Leaderboard" + game + ": " + twoStars, printed);
        // Exactly one interstitial line must appear in that second.
        Assert.Single(printed.Split('\n'), l => l == "ad: interstitial");

        // A lower score leaves the saved best as it was.
        over.CallOver(1);
        Assert.Equal("best: " + twoStars, Text("BestScore"));
        Assert.Contains("leaderboard Leaderboard" + game + " shows " + twoStars, Do("tap FreeOver clickLeaderBoard"));
    }

    [Fact]
    public void TimerCountsDownPausesAndTakesPenalties()
    {
        Start();
        Play(2);
        Do("tap GameGroup StartTheGame", "wait 2");
        TimerControl timer = Get<TimerControl>("TimerControl");
        int count = int.Parse(Text("Count"));
        // After two seconds the count shows 18 or 19 and the bar is still mostly full.
        Assert.InRange(count, 18, 19);
        Assert.InRange(timer.tScale.fillAmount, 0.85f, 0.95f);
        // Three paused seconds must leave the count unchanged.
        Do("tap TimerControl onPause", "wait 3", "tap TimerControl onResume");
        Assert.Equal(count, int.Parse(Text("Count")));
        timer.penaltyTime(5f);
        Do("wait 0.1");
        // A 5 s penalty, plus up to a tenth of a second of counting, takes 5 or 6 off.
        Assert.InRange(int.Parse(Text("Count")), count - 6, count - 5);
        // A penalty larger than the time left stops the timer at once, and within half a second
        // the end panel shows.
        timer.penaltyTime(20f);
        Assert.False(timer.counting);
        Do("wait 0.5");
        Assert.True(Active("FreeOver"));
    }
}
