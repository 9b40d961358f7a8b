using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The screen and the client's stand-in are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the screen through the example's client, as a player does: opens it afresh for each
/// test and finds what to tap in the drawn lines.
/// </summary>
public abstract class Screen
{
    protected Screen()
    {
        open(800, 480, true);
    }

    protected static void open(int w, int h, bool pc)
    {
        Client.start(w, h, pc);
        // Lets a popup or toast from an earlier test run out.
        Client.exec("frames 100");
    }

    protected static string run(string line)
    {
        return Client.exec(line);
    }

    protected static string paint()
    {
        return Client.exec("paint");
    }

    /// <summary>
    /// The screen rectangle of the first drawn line that starts with what.
    /// </summary>
    protected static int[] find(string what)
    {
        string line = paint().Split('\n').First(l => l.StartsWith(what));
        Match m = Regex.Match(line, @"@(-?\d+),(-?\d+) (\d+)x(\d+)");
        return Enumerable.Range(1, 4).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
    }

    protected static string tap(string what)
    {
        int[] r = find(what);
        return run("tap " + (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2));
    }

    protected static string tapText(string caption)
    {
        return tap("text \"" + caption + "\"");
    }

    protected static int count(string frame, string what)
    {
        return frame.Split('\n').Count(l => l.StartsWith(what));
    }
}
