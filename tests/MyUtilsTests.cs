/*
 * Checks two quiz helpers: each draw of four options holds the answer once among distinct decoys,
 * with the answer landing in every position over repeated draws, and star ratings for each of
 * seven games step from 0 to 3 as the score goes from 0 to 12.
 */
using System.Linq;
using Xunit;

public class MyUtilsTests
{
    [Fact]
    public void OptionsHoldTheAnswerOnceAndDistinctDecoys()
    {
        int bigBang = System.Array.IndexOf(MyCommon._AllSingers, "Big Bang");
        var places = new bool[4];
        for (int a = 0; a < 200; a++)
        {
            var options = MyUtils.OptionsForAQuestion(bigBang, MyCommon._AllSingers, 4, out string answer);
            Assert.Equal("Big Bang", answer);
            Assert.Equal(4, options.Distinct().Count());
            Assert.Single(options, o => o == answer);
            places[options.IndexOf(answer)] = true;
        }
        Assert.All(places, Assert.True);
    }

    [Fact]
    public void StarsComeAtEachGamesThreeThresholds()
    {
        for (int game = 0; game < 7; game++)
        {
            int[] stars = Enumerable.Range(0, 13).Select(s => MyUtils.CalculateBestStar(game, s)).ToArray();
            Assert.Equal(0, stars[0]);
            Assert.Equal(3, stars[12]);
            // The stars that rise above the previous score's stars must be exactly 1, 2 and 3, so
            // there are three rises, each by one star.
            Assert.Equal(new[] { 1, 2, 3 }, stars.Where((s, score) => score > 0 && s > stars[score - 1]));
        }
        // For game 2, scores 2, 3, 6 and 10 give 0, 1, 2 and 3 stars.
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 2, 3, 6, 10 }.Select(s => MyUtils.CalculateBestStar(2, s)));
    }
}
