/*
 * Opens, switches and closes the lucky wheel screen, and checks its layout only through painted
 * lines. Counting "image btnBox34 " lines gives the number of cells a tab lays out, and the
 * trailing space leaves out the highlighted btnBox34F. Each test starts on the first tab of a
 * screen opened at 800x480.
 */
using Mod.UI;
using Mod.UI.Models;
using Xunit;

public class OpenTabsCloseTests : Screen
{
    [Fact]
    public void OpensWithTopBarTabsAndFirstTab()
    {
        // The tickets held in two stacks are counted together.
        Char.myCharz().arrItemBag[2].quantity = 37;
        // The 37 tickets in slot 2 plus the 5 in slot 5 are painted as 42.
        Char.myCharz().arrItemBag[5] = new Item { template = ItemTemplates.get(Client.TICKET), quantity = 5 };
        string frame = paint();
        Assert.Contains("text \"42\"", frame);
        Assert.Contains("text \"1.250.000\"", frame);
        Assert.Contains("text \"Vòng quay Nổ Hũ\"", frame);
        Assert.Equal(5, count(frame, "image btnMenuBar"));
        Assert.Equal(20, count(frame, "image btnBox34 "));

        // A null or empty tab list opens nothing.
        GameScr.gI().switchToMe();
        LuckyWheelScr.gI().setLuckyWheelScr(null, 1);
        LuckyWheelScr.gI().setLuckyWheelScr(new PanelType[0], 1);
        Assert.IsType<GameScr>(GameCanvas.currentScreen);
    }

    [Fact]
    public void EverySampleTabOpens()
    {
        // Once the sample tabs are loaded, the three tabs lay out 20, 35 and 42 cells.
        run("test");
        Assert.Equal(20, count(paint(), "image btnBox34 "));
        tapText("Vòng quay");
        Assert.Equal(35, count(paint(), "image btnBox34 "));
        tapText("Thử vận may");
        string frame = paint();
        Assert.Equal(42, count(frame, "image btnBox34 "));
        // The ticket's is the only icon: the sample cells are empty.
        Assert.Equal(1, count(frame, "icon"));
        tapText("Điểm danh");
        Assert.Contains("text \"Điểm danh hàng ngày\"", paint());
    }

    [Fact]
    public void SwitchingTabsChangesTitleAndContent()
    {
        tapText("Thử vận may");
        string frame = paint();
        Assert.Contains("text \"Chọn một hộp quà\"", frame);
        // Without the sample tabs this same tab shows 21 cells instead of 42, and no Quay X1
        // button.
        Assert.Equal(21, count(frame, "image btnBox34 "));
        Assert.DoesNotContain("Quay X1", frame);

        // The current tab's button is held and a tap on it does not rebuild the tab.
        tapText("Mã quà tặng");
        run("type abc");
        Assert.Contains("text \"Mã quà tặng\" tahoma_7b_dark", paint());
        // The held button is painted in tahoma_7b_dark. Because abc is still there after the
        // second tap, the tab was kept.
        tapText("Mã quà tặng");
        Assert.Contains("text \"abc\"", paint());
    }

    [Fact]
    public void CloseSlidesOutToTheGameScene()
    {
        tap("image btnClose");
        Assert.Contains("screen LuckyWheelScr", paint());
        // The screen still paints right after the close tap, and the game scene takes over within
        // 60 frames.
        run("frames 60");
        Assert.Contains("screen GameScr", paint());
    }

    [Fact]
    public void LayoutIsFullOnABigCanvasAndCompactOnASmallOne()
    {
        LuckyWheelScr scr = LuckyWheelScr.gI();
        // On 800x480 the 400x270 panel is centred: (800 - 400) / 2 = 200 and (480 - 270) / 2 =
        // 105.
        Assert.Equal(new[] { 200, 105, 400, 270 }, new[] { scr.X, scr.Y, scr.W, scr.H });
        Assert.Contains("image panel0", paint());

        // On 360x240 the panel takes nearly the full width (X 2, W 356), drops panel0, and draws
        // its 20 cells as btnBox25.
        open(360, 240, false);
        Assert.Equal(new[] { 2, 15, 356, 223 }, new[] { scr.X, scr.Y, scr.W, scr.H });
        string frame = paint();
        Assert.DoesNotContain("image panel0", frame);
        Assert.Equal(20, count(frame, "image btnBox25 "));
    }
}
