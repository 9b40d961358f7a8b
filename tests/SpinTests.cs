/*
 * Checks spins and their results by where the highlight is drawn. boxes() gives the positions of
 * the current tab's cells in draw order, and marked() gives the position of the one btnBox34F
 * cell, so comparing the two names the highlighted cell. The tests cover the looping spin, the
 * jumping spin, stopping early, picking a box, where the jackpot is painted, and input during a
 * spin.
 */
using System.Linq;
using Xunit;

public class SpinTests : Screen
{
    // Where the boxes of the current tab are drawn, in their order.
    private static string[] boxes()
    {
        // Token 2 of a line such as "image btnBox34 @x,y wxh" is "@x,y". The prefix has no
        // trailing space, so btnBox34F lines match too.
        return paint().Split('\n').Where(l => l.StartsWith("image btnBox34")).Select(l => l.Split(' ')[2]).ToArray();
    }

    private static string marked(string frame)
    {
        // Single also fails the test unless exactly one cell is highlighted.
        return frame.Split('\n').Single(l => l.StartsWith("image btnBox34F")).Split(' ')[2];
    }

    [Fact]
    public void LoopSpinWalksTheRingAndLandsOnTheResult()
    {
        Assert.Contains("sent SendCrackBall 4 0 1", tapText("Quay X1"));
        Assert.Contains("sent SendCrackBall 4 0 10", tapText("Quay X10"));
        string[] ring = boxes();
        // For result 7, the highlight is still on cell 5 after ten frames. It ends on cell 7 with
        // the prize named and Quay X1 back.
        run("spin 7 3:1");
        run("frames 10");
        Assert.Equal(ring[5], marked(paint()));
        run("frames 200");
        string frame = paint();
        Assert.Equal(ring[7], marked(frame));
        Assert.Contains("text \"Cải trang\"", frame);
        Assert.Contains("text \"Quay X1\"", frame);
    }

    [Fact]
    public void RandomSpinJumpsAndLandsOnTheResult()
    {
        tapText("Vòng quay");
        string result = boxes()[30];
        run("spin 30 4:2");
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            seen.Add(marked(paint()));
        }
        // More than three different highlighted places across 40 paints show the highlight jumping
        // about before it lands on cell 30.
        Assert.True(seen.Count > 3);
        run("frames 300");
        Assert.Equal(result, marked(paint()));
    }

    [Fact]
    public void StopLandsOnTheResultAtOnce()
    {
        string[] ring = boxes();
        run("spin 3 2:1");
        run("frames 5");
        // Typing during a spin lands it at once, and tapping btnStop does the same for result 12.
        run("type x");
        string frame = paint();
        Assert.Equal(ring[3], marked(frame));
        Assert.Contains("text \"Đậu thần\"", frame);
        Assert.Contains("text \"Quay X1\"", frame);

        run("spin 12 1:1");
        run("frames 5");
        tap("image btnStop");
        Assert.Equal(ring[12], marked(paint()));
    }

    [Fact]
    public void BoxTapAsksTheServerAndShowsItsItems()
    {
        tapText("Thử vận may");
        // find takes the first cell that is not highlighted. Result -1 highlights no cell, and the
        // items are listed as text instead.
        Assert.Contains("sent SendCrackBall 4 2 1", tap("image btnBox34 "));
        run("spin -1 4:2");
        string frame = paint();
        Assert.Contains("text \"Thỏi vàng\"", frame);
        Assert.DoesNotContain("btnBox34F", frame);
    }

    [Fact]
    public void JackpotIsPaintedOnItsImageOrInTheRingCentre()
    {
        run("jackpot 0 123456789");
        int[] image = find("image panel3");
        int[] number = find("text \"123.456.789\" bigNumber_yellow");
        // The number's top lies within the panel3 image's height. On 360x240 the sum is painted
        // with a NỔ HŨ caption instead, grouped by dots as 987.654.
        Assert.InRange(number[1], image[1], image[1] + image[3]);

        open(360, 240, true);
        run("jackpot 0 987654");
        string frame = paint();
        Assert.Contains("text \"NỔ HŨ\"", frame);
        Assert.Contains("text \"987.654\" bigNumber_yellow", frame);
    }

    [Fact]
    public void InputIsSwallowedWhileASpinRuns()
    {
        int[] x1 = find("text \"Quay X1\"");
        run("spin 19 1:1");
        tapText("Vòng quay");
        tap("image btnClose");
        // The Quay X1 spot is found before the spin. After the tab tap, the close tap and this
        // tap, nothing has been sent, and both the screen and its title stay.
        string sent = run("tap " + (x1[0] + 2) + " " + (x1[1] + 2));
        run("frames 60");
        string frame = paint();
        Assert.Equal("", sent);
        Assert.Contains("text \"Vòng quay Nổ Hũ\"", frame);
        Assert.Contains("screen LuckyWheelScr", frame);
        run("frames 300");
    }
}
