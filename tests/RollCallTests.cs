using Xunit;

public class RollCallTests : Screen
{
    public RollCallTests()
    {
        tapText("Điểm danh");
    }

    [Fact]
    public void ClaimingACardSendsAndTheServerMarksIt()
    {
        Assert.Contains("sent SendRollCall 5 3 3", tapText("Nhận ngay"));
        run("card 3");
        string frame = paint();
        Assert.DoesNotContain("Nhận ngay", frame);
        Assert.Equal(4, count(frame, "text \"Đã nhận\""));
    }

    [Fact]
    public void ClaimedAndWaitingCardsTakeNoTap()
    {
        Assert.Equal("", tapText("Đã nhận"));
        Assert.Equal("", tapText("Chờ"));
    }

    [Fact]
    public void TheListScrollsAndTapsGoToTheCardInView()
    {
        int[] before = find("text \"Nhận ngay\"");
        int[] day7 = find("text \"Ngày 7\"");
        int x = before[0] + 5;
        // The release of a drag that starts and ends on the button claims nothing.
        Assert.Equal("", run("drag " + x + " " + (before[1] + 2) + " " + (before[1] - 98)));
        int[] after = find("text \"Nhận ngay\"");
        Assert.Equal(before[1] - 100, after[1]);
        Assert.Equal("", run("tap " + x + " " + (before[1] + 2)));
        Assert.Contains("sent SendRollCall 5 3 3", run("tap " + x + " " + (after[1] + 2)));

        // The range ends two rows of cards down, with the ready card out of view.
        run("drag 400 350 150");
        Assert.Equal(day7[1] - 188, find("text \"Ngày 7\"")[1]);
        Assert.Equal("", run("tap " + x + " " + (before[1] - 186)));
        run("drag 400 150 360");
        Assert.Equal(before[1], find("text \"Nhận ngay\"")[1]);
    }
}
