// Stands in for the game client's canvas: screen size, pointer and key state, images and popups.
// The client's engine is not rebuilt; the example sets these fields as the client would.
using System;
using System.IO;
using Mod.GalviTo;

public class GameCanvas
{
    public static int w, h, hw, hh;
    public static int px, py;
    // isPointerClick: the press has not turned into a drag.
    public static bool isPointerDown, isPointerClick, isPointerJustRelease;
    public static bool[] keyPressed = new bool[30];
    public static int keyAsciiPress;
    public static Panel panel = new Panel();
    public static mScreen currentScreen;

    public static bool isPointerHoldIn(int x, int y, int w, int h)
    {
        return px >= x && px < x + w && py >= y && py < y + h;
    }

    public static bool isPointer(int x, int y, int w, int h)
    {
        return isPointerHoldIn(x, y, w, h);
    }

    public static void clearAllPointerEvent()
    {
        isPointerDown = false;
        isPointerClick = false;
        isPointerJustRelease = false;
    }

    public static void clearKeyPressed()
    {
        for (int i = 0; i < keyPressed.Length; i++)
        {
            keyPressed[i] = false;
        }
        keyAsciiPress = 0;
    }

    /// <summary>
    /// Reads the PNG under res/ at path; only its size is kept, from the header. Null where there
    /// is no file.
    /// </summary>
    public static Image loadImage(string path)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "res" + path);
        if (!File.Exists(file))
        {
            return null;
        }
        byte[] b = File.ReadAllBytes(file);
        // IHDR: width and height are big-endian ints at bytes 16 and 20.
        int width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
        int height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
        return new Image(Path.GetFileNameWithoutExtension(path), width, height);
    }

    public static void resetTrans(mGraphics g)
    {
        g.translate(-g.tx, -g.ty);
        g.clip = false;
    }

    public static void startPopupDlg(MyVector items)
    {
        PopUpCustom.show(items);
    }
}
