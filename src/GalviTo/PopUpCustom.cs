namespace Mod.GalviTo
{
    /// <summary>
    /// Shows the items won, one row each, in a box in the middle of the canvas for about three
    /// seconds. The client paints it after the current screen.
    /// </summary>
    public class PopUpCustom
    {
        private const int SHOW_FRAMES = 90;
        private const int W = 160, ROW_H = 20;

        private static MyVector items;
        private static int time;

        public static void show(MyVector items)
        {
            PopUpCustom.items = items;
            time = SHOW_FRAMES;
        }

        public static void update()
        {
            if (items != null && --time <= 0)
            {
                items = null;
            }
        }

        public static void paint(mGraphics g)
        {
            if (items == null)
            {
                return;
            }
            int h = items.size() * ROW_H + 12;
            int x = GameCanvas.hw - W / 2;
            int y = GameCanvas.hh - h / 2;
            g.setColor(0x8B3A1A);
            g.fillRect(x - 2, y - 2, W + 4, h + 4, 4);
            g.setColor(0xFFF2D6);
            g.fillRect(x, y, W, h, 4);
            for (int i = 0; i < items.size(); i++)
            {
                Item item = (Item)items.elementAt(i);
                int rowY = y + 6 + i * ROW_H;
                SmallImage.drawSmallImage(g, item.template.iconID, x + 16, rowY + ROW_H / 2, 0, 3);
                mFont.tahoma_7b_dark.drawString(g, item.template.name, x + 30, rowY + 5, mFont.LEFT);
                mFont.tahoma_7_green.drawString(g, "x" + item.quantity, x + W - 8, rowY + 5, mFont.RIGHT);
            }
        }
    }
}
