// Stands in for the game client's character, items, item templates, vectors and the small
// images and number formats the mod draws.
using System.Collections.Generic;
using System.Globalization;

public class Char
{
    private static Char me = new Char();
    public string xuStr = "0", luongStr = "0", luongKhoaStr = "0";
    public Item[] arrItemBag = new Item[0];

    public static Char myCharz()
    {
        return me;
    }
}

public class Item
{
    public ItemTemplate template;
    public int quantity;
}

public class ItemTemplate
{
    public short id, iconID;
    public string name;

    public ItemTemplate(short id, short iconID, string name)
    {
        this.id = id;
        this.iconID = iconID;
        this.name = name;
    }
}

/// <summary>
/// The templates the client registers when the server sends them.
/// </summary>
public class ItemTemplates
{
    private static Dictionary<short, ItemTemplate> templates = new Dictionary<short, ItemTemplate>();

    public static void add(ItemTemplate t)
    {
        templates[t.id] = t;
    }

    public static ItemTemplate get(short id)
    {
        ItemTemplate t;
        return templates.TryGetValue(id, out t) ? t : null;
    }

    // -1 where no template is registered, which draws no icon.
    public static short getIcon(short id)
    {
        ItemTemplate t = get(id);
        return t == null ? (short)-1 : t.iconID;
    }
}

public class MyVector
{
    private List<object> list = new List<object>();

    public void addElement(object o)
    {
        list.Add(o);
    }

    public void removeAllElements()
    {
        list.Clear();
    }

    public int size()
    {
        return list.Count;
    }

    public object elementAt(int i)
    {
        return list[i];
    }
}

public class SmallImage
{
    private const int SIZE = 16;

    // Anchor 3 centres the icon on x, y.
    public static void drawSmallImage(mGraphics g, int id, int x, int y, int transform, int anchor)
    {
        if (id < 0)
        {
            return;
        }
        if (anchor == 3)
        {
            x -= SIZE / 2;
            y -= SIZE / 2;
        }
        g.put("icon " + id, x, y, SIZE, SIZE);
    }
}

public class mSystem
{
    // Digits grouped by dots: 123456789 gives 123.456.789.
    public static string numberTostring2(long number)
    {
        return number.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = "." });
    }
}

public class NinjaUtil
{
    public static string getMoneys(long number)
    {
        return mSystem.numberTostring2(number);
    }
}
