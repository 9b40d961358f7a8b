// Stands in for the game client's renderer, fonts and images. Nothing is rendered: with a
// TextWriter each draw becomes one line (what, then its screen rectangle after translate), and
// draws outside the clip are left out.
using System;
using System.Collections.Generic;
using System.IO;

public class Image
{
    public string name;
    public int w, h;

    public Image(string name, int w, int h)
    {
        this.name = name;
        this.w = w;
        this.h = h;
    }

    public int getWidth()
    {
        return w;
    }

    public int getHeight()
    {
        return h;
    }
}

public class mGraphics
{
    private TextWriter writer;
    public int tx, ty;
    public bool clip;
    private int clipX, clipY, clipW, clipH;
    private string color = "#000000";

    public mGraphics(TextWriter writer)
    {
        this.writer = writer;
    }

    /// <summary>
    /// Writes one draw at its screen position, unless it lies outside the clip.
    /// </summary>
    public void put(string what, int x, int y, int w, int h)
    {
        x += tx;
        y += ty;
        if (writer == null || clip && (x + w <= clipX || x >= clipX + clipW || y + h <= clipY || y >= clipY + clipH))
        {
            return;
        }
        writer.WriteLine(what + " @" + x + "," + y + " " + w + "x" + h);
    }

    // Anchor 3 centres the image on x, y; 0 puts its top left there.
    public void drawImage(Image img, int x, int y, int anchor)
    {
        if (img == null)
        {
            return;
        }
        if (anchor == 3)
        {
            x -= img.w / 2;
            y -= img.h / 2;
        }
        put("image " + img.name, x, y, img.w, img.h);
    }

    public void drawImage(Image img, int x, int y)
    {
        drawImage(img, x, y, 0);
    }

    public void setColor(int rgb)
    {
        color = "#" + rgb.ToString("X6");
    }

    public void setColor(int rgb, float alpha)
    {
        color = "#" + rgb.ToString("X6") + " " + alpha;
    }

    public void fillRect(int x, int y, int w, int h)
    {
        put("rect " + color, x, y, w, h);
    }

    public void fillRect(int x, int y, int w, int h, int round)
    {
        fillRect(x, y, w, h);
    }

    public void setClip(int x, int y, int w, int h)
    {
        clip = true;
        clipX = x + tx;
        clipY = y + ty;
        clipW = w;
        clipH = h;
    }

    public void translate(int x, int y)
    {
        tx += x;
        ty += y;
    }
}

public class mFont
{
    public const int LEFT = 0, RIGHT = 1, CENTER = 2;
    // Every character counts the same width; a line is this high.
    private const int CHAR_W = 5, LINE_H = 10;

    public static mFont tahoma_7 = new mFont("tahoma_7"), tahoma_7_grey = new mFont("tahoma_7_grey"),
        tahoma_7_yellow = new mFont("tahoma_7_yellow"), tahoma_7_green = new mFont("tahoma_7_green"),
        tahoma_7b_white = new mFont("tahoma_7b_white"), tahoma_7b_dark = new mFont("tahoma_7b_dark"),
        tahoma_7b_red = new mFont("tahoma_7b_red"), bigNumber_yellow = new mFont("bigNumber_yellow");

    public string name;

    public mFont(string name)
    {
        this.name = name;
    }

    public int getWidth(string s)
    {
        return s.Length * CHAR_W;
    }

    public void drawString(mGraphics g, string s, int x, int y, int align)
    {
        int w = getWidth(s);
        x -= align == CENTER ? w / 2 : align == RIGHT ? w : 0;
        g.put("text \"" + s + "\" " + name, x, y, w, LINE_H);
    }

    // The client draws a shadow in the second font; here only the text counts.
    public void drawString(mGraphics g, string s, int x, int y, int align, mFont shadow)
    {
        drawString(g, s, x, y, align);
    }

    /// <summary>
    /// Breaks s at spaces into lines no wider than width; a word wider than that is cut.
    /// </summary>
    public string[] splitFontArray(string s, int width)
    {
        int max = Math.Max(1, width / CHAR_W);
        List<string> lines = new List<string>();
        string line = string.Empty;
        foreach (string word in s.Split(' '))
        {
            string next = line.Length == 0 ? word : line + " " + word;
            if (next.Length <= max)
            {
                line = next;
                continue;
            }
            if (line.Length > 0)
            {
                lines.Add(line);
            }
            line = word;
            while (line.Length > max)
            {
                lines.Add(line.Substring(0, max));
                line = line.Substring(max);
            }
        }
        lines.Add(line);
        return lines.ToArray();
    }
}
