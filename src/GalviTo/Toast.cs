namespace Mod.GalviTo
{
    /// <summary>
    /// A short message near the top of the canvas. paint counts the frames it has shown for and
    /// drops it after about two seconds; a new message replaces the old one.
    /// </summary>
    public class Toast
    {
        public enum Kind
        {
            Error
        }

        private const int SHOW_FRAMES = 60;

        private static string text;
        private static int time;

        public static void show(string text, Kind kind)
        {
            Toast.text = text;
            time = SHOW_FRAMES;
        }

        // Only errors are shown so far, so every message is red.
        public static void paint(mGraphics g)
        {
            if (text == null)
            {
                return;
            }
            int w = mFont.tahoma_7b_red.getWidth(text) + 16;
            g.setColor(0x000000, 0.7f);
            g.fillRect(GameCanvas.hw - w / 2, 30, w, 18, 4);
            mFont.tahoma_7b_red.drawString(g, text, GameCanvas.hw, 34, mFont.CENTER);
            if (--time <= 0)
            {
                text = null;
            }
        }
    }
}
