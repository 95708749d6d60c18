/*
 * Plays the game show through Session's taps and waits, reading the show's private fields so that
 * the right choice is known before each tap. Answer waits for canPickAnswer, works out the
 * question kind from currentRound and taps the matching answer method with either the right choice
 * or a shifted one. PlayWholeShow does this fifteen times and then waits for the Complete panel.
 * The tests check the saved and reported best, an older and lower best that is kept, the end of
 * the show after a wrong answer with its ad only from the third question, and the unlock at
 * question five.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Session;

public class GameShowTests
{
    static GameShow OpenShow()
    {
        Start();
        Do("tap HomeControl ClickGameShow", "wait 1");
        return Get<GameShow>("GameShow");
    }

    /// <summary>
    /// Waits for the question and answers it as a player who knows, or does not know, the answer.
    /// </summary>
    static string Answer(GameShow show, bool right)
    {
        WaitFor(() => Field<bool>(show, "canPickAnswer"));
        // Adding 1 modulo the number of choices always lands on a different choice. For example,
        // right choice 3 of four gives (3 + 1) % 4 = 0.
        int miss = right ? 0 : 1;
        // Integer division makes two consecutive rounds share a kind: 0–1 quiz, 2–3 band, 8–9
        // sunbae, 10–11 intro, 14–15 cocktail. Every other round is song or voice, and 12–13 (case
        // 6) is the reversed one.
        switch (Field<int>(show, "currentRound") / 2)
        {
            case 0:
                // quizRDA at position quizCount gives the question's index, and quizCorrect at
                // that index gives its right choice.
                int quiz = Field<int[]>(show, "quizCorrect")[Field<int[]>(show, "quizRDA")[Field<int>(show, "quizCount")]];
                return Do("tap GameShow UserAnswerQuiz " + (quiz + miss) % 4);
            case 1:
                return Do("tap GameShow UserAnswerBand " + (Right(show.bandAnswers, Field<string>(show, "bandCorrectName")) + miss) % 4);
            case 4:
                // Sunbae offers three choices, so the miss wraps modulo 3.
                return Do("tap GameShow UserAnswerSunbae " + (Field<int>(show, "sbCorrectChoice") + miss) % 3);
            case 5:
                return Do("tap GameShow UserAnswerIntro " + (Right(show.introAnswers, Field<string>(show, "introCorrectChoice")) + miss) % 4);
            case 7:
                int[] picks = Field<int[]>(show, "cockCorrectPicks");
                // A wrong play picks every one of the six options outside the correct ones. For
                // example, correct picks {1, 3, 4} give taps on 0, 2 and 5.
                foreach (int pick in right ? picks : Enumerable.Range(0, 6).Where(p => !picks.Contains(p)))
                {
                    Do("tap GameShow UserPickCockOption " + pick);
                }
                return Do("tap GameShow UserSubmitCock");
            default:
                // In song rounds, Reversed must be active exactly in rounds 12–13, and Normal in
                // all the others.
                bool reversed = Field<int>(show, "currentRound") / 2 == 6;
                Assert.Equal(reversed, Active("Reversed"));
                Assert.NotEqual(reversed, Active("Normal"));
                return Do("tap GameShow UserAnswerSongVoice " + (Right(show.songAnswers, Field<string>(show, "songCorrectChoice")) + miss) % 4);
        }
    }

    static string PlayWholeShow(GameShow show)
    {
        string printed = "";
        for (int q = 0; q < 15; q++)
        {
            printed += Answer(show, true);
        }
        // The output of one more second after Complete appears is appended as well.
        WaitFor(() => Active("Complete"));
        return printed + Do("wait 1");
    }

    [Fact]
    public void FifteenQuestionsEndWithTheBestTimeSavedAndReported()
    {
        GameShow show = OpenShow();
        Assert.Equal("QUESTION 1", Text("QuestionNumber"));
        Assert.Equal("knowledge quiz", Text("Kind"));
        // The clock must change within a second, which proves it is running.
        Do("wait 3");
        string clock = Text("Clock");
        Do("wait 1");
        Assert.NotEqual(clock, Text("Clock"));
        string printed = PlayWholeShow(show);

        Assert.True(MyUtils.AllGameAreUnlock());
        Assert.Equal("new best score", Text("Best"));
        int best = MyUtils.GetSaveInt("LeaderboardShow");
        Assert.InRange(best, 40000, 120000);
        Assert.Contains("leaderboard LeaderboardShow: " + best, printed);
        Assert.Contains("plays Songs/m", printed);
        Assert.Contains("plays Intro/i", printed);
        Assert.Contains("ad: interstitial", printed);
        // Only the reversed clips loop; what plays after their answer plays once.
        Assert.Contains(" at pitch -1 in a loop", printed);
        // Any "plays" line that loops must also be at pitch -1.
        Assert.DoesNotContain(Regex.Matches(printed, "plays .*").Select(m => m.Value), l => l.Contains("in a loop") && !l.Contains("pitch -1"));
        Assert.False(show.GetComponent<AudioSource>().loop);

        Assert.Contains("leaderboard LeaderboardShow shows " + best, Do("tap GameShow clickLeaderBoard"));
        Assert.Contains("plays", Do("tap GameShow ClickPlayMusic"));
    }

    [Fact]
    public void ASlowerShowKeepsTheOldBest()
    {
        GameShow show = OpenShow();
        // An old best of 1500 is lower than a whole show's score, so it stays. It shows as "best
        // 00:01".
        MyUtils.UpdateSaveInt("LeaderboardShow", 1500);
        string printed = PlayWholeShow(show);
        Assert.Equal("best 00:01", Text("Best"));
        Assert.Equal(1500, MyUtils.GetSaveInt("LeaderboardShow"));
        Assert.DoesNotContain("leaderboard LeaderboardShow:", printed);
    }

    [Fact]
    public void AWrongAnswerEndsTheShowWithAnAdFromTheThirdQuestion()
    {
        GameShow show = OpenShow();
        Assert.Contains("plays wrong", Answer(show, false));
        Do("wait 1.5");
        Assert.True(Active("Fail"));
        Assert.False(Active("PlayArea"));
        // A fail on the first question brings no ad.
        Assert.DoesNotContain("ad:", Do("wait 1"));

        Do("tap GameShow CallANewShow", "wait 1");
        Assert.False(Active("Fail"));
        Assert.Equal("QUESTION 1", Text("QuestionNumber"));
        Answer(show, true);
        Answer(show, true);
        // A fail on the third question does bring the ad.
        Answer(show, false);
        WaitFor(() => Active("Fail"));
        Assert.Contains("ad: interstitial", Do("wait 1"));
        // Question five was never reached, so the games stay locked.
        Assert.False(MyUtils.AllGameAreUnlock());
    }

    [Fact]
    public void QuestionFiveUnlocksTheRestForGood()
    {
        GameShow show = OpenShow();
        // The lock holds before each of the first four answers.
        for (int q = 0; q < 4; q++)
        {
            Assert.False(MyUtils.AllGameAreUnlock());
            Answer(show, true);
        }
        WaitFor(() => Field<bool>(show, "canPickAnswer"));
        Assert.Equal("QUESTION 5", Any<UnityEngine.UI.Text>("QuestionNumber").text);
        Assert.True(MyUtils.AllGameAreUnlock());

        // The unlock survives a restart: the daily button shows and Goodies opens without the lock
        // alert.
        Restart();
        Assert.True(Active("DailyButton"));
        Assert.DoesNotContain("alert:", Do("tap HomeControl ClickAGroup 0", "wait 1"));
        Assert.True(Active("Goodies"));
    }
}
