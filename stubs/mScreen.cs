// Stands in for the game client's screens, panel, commands and the dialogs and sounds the mod
// touches. The game scene itself is not rebuilt: GameScr draws and does nothing, and no sound
// plays.
using System;

public class mScreen
{
    public static int ITEM_HEIGHT;

    public virtual void switchToMe()
    {
        GameCanvas.currentScreen = this;
    }

    public virtual void paint(mGraphics g)
    {
    }

    public virtual void update()
    {
    }

    public virtual void updateKey()
    {
    }

    public virtual void keyPress(int keyCode)
    {
    }

    public virtual void close()
    {
    }
}

public class GameScr : mScreen
{
    private static GameScr instance;
    public static bool isPaintOther;

    public static GameScr gI()
    {
        if (instance == null)
        {
            instance = new GameScr();
        }
        return instance;
    }
}

public class Panel
{
    public static Image imgXu = GameCanvas.loadImage("/mainImage/imgXu.png");
    public static Image imgLuong = GameCanvas.loadImage("/mainImage/imgLuong.png");
    public static Image imgLuongKhoa = GameCanvas.loadImage("/mainImage/imgLuongKhoa.png");

    // No client panel is ever open here, so there is nothing to hide.
    public void hideNow()
    {
    }
}

public class Command
{
    public Action action;
    public Image img;
    public int x, y, w, h;
    public bool isPlaySoundButton, cmdClosePanel;

    // The mod's commands carry no caption, only an image.
    public Command(string caption, Action action)
    {
        this.action = action;
    }

    public void paint(mGraphics g)
    {
        g.drawImage(img, x, y, 0);
    }

    // A tap released inside the command.
    public bool isPointerPressInside()
    {
        return GameCanvas.isPointerJustRelease && GameCanvas.isPointerClick && GameCanvas.isPointerHoldIn(x, y, w, h);
    }

    public void performAction()
    {
        action();
    }
}

public class ChatPopup
{
    public static ChatPopup currChatPopup;
}

public class InfoDlg
{
    public static void hide()
    {
    }
}

public class SoundMn
{
    private static SoundMn instance = new SoundMn();

    public static SoundMn gI()
    {
        return instance;
    }

    public void panelOpen()
    {
    }

    public void panelClick()
    {
    }

    public void buttonClose()
    {
    }

    public void stopAll()
    {
    }
}
