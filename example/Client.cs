// Plays the game client's part for the lucky-wheel screen: sets the canvas, the character's bag
// and the item templates, opens the screen with one tab of each type, runs frames, feeds taps,
// drags and keys, and hands on what the server would answer. One command a line on standard input.
using System;
using System.IO;
using Mod.GalviTo;
using Mod.UI;
using Mod.UI.Models;

public static class Client
{
    /// <summary>
    /// The id of the spin ticket. It is registered as its own template, put in bag slot 2 with 25
    /// of them, and handed to setLuckyWheelScr.
    /// </summary>
    public const short TICKET = 457;

    public static void Main(string[] args)
    {
        // Arguments are width, height, then an optional third one. Only "touch" turns isPC off, so
        // "640 360 touch" gives a 640 by 360 touch client, and no arguments gives 800 by 480 on
        // PC.
        bool sized = args.Length >= 2;
        start(sized ? int.Parse(args[0]) : 800, sized ? int.Parse(args[1]) : 480, args.Length < 3 || args[2] != "touch");
        string line;
        // Each command's output already ends with its own line breaks, so Write adds none.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(exec(line));
        }
    }

    /// <summary>
    /// Sets up the client and opens the screen, then lets its opening slide finish.
    /// </summary>
    public static void start(int w, int h, bool pc)
    {
        GameCanvas.w = w;
        GameCanvas.h = h;
        // Integer halves, so a width of 801 gives hw 400.
        GameCanvas.hw = w / 2;
        GameCanvas.hh = h / 2;
        GamePlayer.isPC = pc;
        string[] names = { "Vé quay", "Ngọc rồng 1 sao", "Đậu thần", "Cải trang", "Thỏi vàng" };
        ItemTemplates.add(new ItemTemplate(TICKET, 2000, names[0]));
        for (short i = 1; i < names.Length; i++)
        {
            // Ids 1 to 4 take names 1 to 4, each with icon 2000 plus its id, so none of them
            // collides with the ticket's id.
            ItemTemplates.add(new ItemTemplate(i, (short)(2000 + i), names[i]));
        }
        Char me = Char.myCharz();
        me.xuStr = "1.250.000";
        me.luongStr = "3.400";
        me.luongKhoaStr = "120";
        // Only slots 0 and 2 are filled. The rest stay null until the full command fills them.
        me.arrItemBag = new Item[20];
        me.arrItemBag[0] = item(1, 3);
        me.arrItemBag[2] = item(TICKET, 25);

        // Only this tab gets a non-zero number.
        PanelType ring = new PanelType("Nổ Hũ", "Vòng quay Nổ Hũ", 0, 5000000, items(20));
        PanelType grid = new PanelType("Vòng quay", "Vòng quay may mắn", 1, 0, items(35));
        PanelType box = new PanelType("Thử vận may", "Chọn một hộp quà", 2, 0, items(21));
        PanelType roll = new PanelType("Điểm danh", "Điểm danh hàng ngày", 3, 0, new Item[0]);
        roll.cards = new CardData[9];
        for (int i = 0; i < roll.cards.Length; i++)
        {
            // Days 1 to 3 claimed, day 4 ready, day 5 waiting, later days not reached.
            roll.cards[i] = new CardData { caption = "Ngày " + (i + 1), action = i < 3 ? 1 : i == 3 ? 0 : 2, items = items(1 + i % 2) };
        }
        PanelType gift = new PanelType("Mã quà tặng", "Nhập mã quà tặng", 4, 0, new Item[0]);
        gift.codes = new string[12];
        gift.codeUsed = new bool[12];
        gift.codeNotes = new string[12];
        gift.codeTanBinh = new bool[12];
        for (int i = 0; i < 12; i++)
        {
            // Gives MUA2026 up to MUA2037. Notes go on i 0, 3, 6 and 9, and the TanBinh flag on i
            // 1, 5 and 9.
            gift.codes[i] = "MUA" + (2026 + i);
            gift.codeNotes[i] = i % 3 == 0 ? "Quà mừng máy chủ mới mở cửa" : string.Empty;
            gift.codeTanBinh[i] = i % 4 == 1;
        }
        gift.codeUsed[0] = true;
        // The tabs are passed in this order, so tab indexes used by later commands follow it.
        LuckyWheelScr.gI().setLuckyWheelScr(new PanelType[] { ring, grid, box, roll, gift }, TICKET);
        run(40, null);
    }

    private static Item item(short id, int quantity)
    {
        return new Item { template = ItemTemplates.get(id), quantity = quantity };
    }

    private static Item[] items(int n)
    {
        Item[] a = new Item[n];
        for (int i = 0; i < n; i++)
        {
            // Ids cycle 1 to 4 and quantities cycle 1, 5, 9, since % and * bind before +. For
            // example, i 5 gives id 2 with quantity 9.
            a[i] = item((short)(1 + i % 4), 1 + i % 3 * 4);
        }
        return a;
    }

    /// <summary>
    /// Runs one input line and returns what it prints: the draw lines for paint, then the
    /// messages the screen sent.
    /// </summary>
    public static string exec(string line)
    {
        StringWriter output = new StringWriter();
        // Arguments are read by position after a single-space split.
        string[] a = line.Trim().Split(' ');
        LuckyWheelScr scr = LuckyWheelScr.gI();
        switch (a[0])
        {
            case "tap":
                // Press and release happen in one frame with click kept, so buttons and boxes
                // under the point fire.
                pointer(int.Parse(a[1]), int.Parse(a[2]), false, true, true);
                break;
            case "drag":
                int x = int.Parse(a[1]), y = int.Parse(a[2]), to = int.Parse(a[3]);
                // The first frame presses at the start point, then each frame moves at most 10 px
                // toward the target. For example, going from 100 to 75 visits 90, 80 and 75.
                pointer(x, y, true, true, false);
                while (y != to)
                {
                    y += Math.Max(-10, Math.Min(10, to - y));
                    pointer(x, y, true, false, false);
                }
                // The release keeps click false, so controls that need a click ignore the end of a
                // drag.
                pointer(x, y, false, false, true);
                break;
            case "type":
                // Substring(4) drops the command word. Each character gets its own frame with
                // keyAsciiPress set for it.
                foreach (char c in line.Trim().Substring(4).Trim())
                {
                    GameCanvas.keyAsciiPress = c;
                    GameCanvas.currentScreen.keyPress(c);
                    run(1, null);
                }
                break;
            case "key":
                if (a[1] == "back")
                {
                    // The client's key code for backspace.
                    GameCanvas.currentScreen.keyPress(-8);
                }
                else
                {
                    // Any key name other than back sets the keyPressed index chosen by isPC, for
                    // one frame.
                    GameCanvas.keyPressed[GamePlayer.isPC ? 25 : 5] = true;
                }
                run(1, null);
                break;
            case "frames":
                run(int.Parse(a[1]), null);
                break;
            case "paint":
                output.WriteLine("screen " + GameCanvas.currentScreen.GetType().Name);
                // Only paint hands run a writer, so the draw lines appear after the screen name.
                run(1, output);
                break;
            case "full":
                Item[] bag = Char.myCharz().arrItemBag;
                for (int i = 0; i < bag.Length; i++)
                {
                    // Fills only the empty slots, each with one item of id 2.
                    bag[i] = bag[i] ?? item(2, 1);
                }
                break;
            case "test":
                scr.setTest();
                run(40, null);
                break;
            case "spin":
                // Reads "spin result id:qty ..."; every token after the result becomes one won
                // item.
                MyVector won = new MyVector();
                for (int i = 2; i < a.Length; i++)
                {
                    string[] idQty = a[i].Split(':');
                    won.addElement(item(short.Parse(idQty[0]), int.Parse(idQty[1])));
                }
                scr.setSpinner(int.Parse(a[1]), won);
                break;
            case "card":
                scr.setCard(int.Parse(a[1]));
                break;
            case "used":
                scr.markGiftCodeUsed(a[1]);
                break;
            case "jackpot":
                scr.setNumberByIndex(int.Parse(a[1]), long.Parse(a[2]));
                break;
            default:
                output.WriteLine("? " + line);
                break;
        }
        // The message list is drained after every command, so each message is printed once.
        foreach (string m in Service.gI().messages)
        {
            output.WriteLine("sent " + m);
        }
        Service.gI().messages.Clear();
        return output.ToString();
    }

    private static void pointer(int x, int y, bool down, bool click, bool release)
    {
        GameCanvas.px = x;
        GameCanvas.py = y;
        GameCanvas.isPointerDown = down;
        GameCanvas.isPointerClick = click;
        GameCanvas.isPointerJustRelease = release;
        run(1, null);
        // Just-release is cleared after one frame, so a release is seen only once, while down and
        // click stay as set.
        GameCanvas.isPointerJustRelease = false;
    }

    /// <summary>
    /// Frames as the client runs them: the screen's input, update and paint, then the popup and
    /// the toast over it.
    /// </summary>
    private static void run(int frames, TextWriter output)
    {
        for (int i = 0; i < frames; i++)
        {
            // The current screen is read again each frame, so a screen switched during a frame
            // takes over from the next one.
            mScreen screen = GameCanvas.currentScreen;
            screen.updateKey();
            screen.update();
            mGraphics g = new mGraphics(output);
            screen.paint(g);
            GameCanvas.resetTrans(g);
            PopUpCustom.paint(g);
            Toast.paint(g);
            // Runs after painting, so a key press lasts exactly one frame.
            GameCanvas.clearKeyPressed();
        }
    }
}
