/*
 * Drives the gift-code tab. Each test gets a fresh screen from the base constructor and then taps
 * into the tab, so typed text never carries over between tests. The tests cover redeeming by key
 * and by button, refusing a blank code or a full bag, filling the field from the listed codes, and
 * marking a used code on every tab that lists it.
 */
using Mod.UI;
using Mod.UI.Models;
using Xunit;

public class GiftCodeTests : Screen
{
    public GiftCodeTests()
    {
        tapText("Mã quà tặng");
    }

    [Fact]
    public void ATypedCodeIsRedeemed()
    {
        run("type abc12");
        // Back drops the last character, so abc12 goes out as abc1, and both enter and the Nhận
        // button send it.
        run("key back");
        Assert.Contains("sent SendLuckyGiftCode abc1", run("key enter"));
        Assert.Contains("sent SendLuckyGiftCode abc1", tapText("Nhận"));
    }

    [Fact]
    public void ABlankCodeOrAFullBagSendsNothing()
    {
        Assert.Equal("", run("key enter"));
        Assert.Contains("text \"Bạn chưa nhập mã quà tặng\" tahoma_7b_red", paint());

        run("type abc");
        // With the bag full, neither enter nor the button sends anything, and a tapped code gives
        // a warning instead of replacing abc.
        run("full");
        string frame = paint();
        Assert.Contains("text \"Hành trang đã đầy\"", frame);
        Assert.Equal("", run("key enter"));
        Assert.Equal("", tapText("Nhận"));
        tapText("MUA2028");
        frame = paint();
        Assert.Contains("text \"Hành trang đã đầy, dọn bớt đồ rồi nhập mã nhé\"", frame);
        Assert.Contains("text \"abc\"", frame);
    }

    [Fact]
    public void ATappedCodeFillsTheField()
    {
        tapText("MUA2028");
        // The space after tahoma_7 stops lines drawn in variants such as tahoma_7_grey from
        // matching.
        Assert.Contains("text \"MUA2028\" tahoma_7 ", paint());
        tapText("MUA2026");
        string frame = paint();
        Assert.Contains("text \"Mã MUA2026 bạn đã nhận rồi\"", frame);
        Assert.Contains("text \"MUA2028\" tahoma_7 ", frame);

        // Scrolled to the end, the last row is picked where it is drawn.
        run("drag 500 300 200");
        tapText("MUA2037");
        Assert.Contains("text \"MUA2037\" tahoma_7 ", paint());
    }

    [Fact]
    public void AUsedCodeIsMarkedOnEveryGiftCodeTab()
    {
        PanelType[] tabs = new PanelType[2];
        for (int i = 0; i < 2; i++)
        {
            tabs[i] = new PanelType("Mã " + i, "Mã quà tặng " + i, 4, 0, new Item[0]);
            tabs[i].codes = new[] { "TET" + i, "HE2026" };
            tabs[i].codeUsed = new bool[2];
        }
        LuckyWheelScr.gI().setLuckyWheelScr(tabs, Client.TICKET);
        run("frames 40");
        run("type xyz");
        // The lower-case code still marks HE2026. On the second tab only the HE2026 row is
        // labelled, and TET1 is not.
        run("used he2026");
        string frame = paint();
        Assert.Contains("text \"(Đã nhận)\"", frame);
        Assert.Contains("text \"Nhập mã\"", frame);
        tapText("Mã 1");
        Assert.Equal(1, count(paint(), "text \"(Đã nhận)\""));
    }
}
