namespace Mod.CustomGraphics
{
    /// <summary>
    /// A list dragged with the pointer. cmx is the offset along the list, kept within
    /// 0..maxScroll. pointerIsDowning stays true up to and including the frame a drag is released
    /// in, so that release is not taken as a tap.
    /// </summary>
    public class ScrollNew
    {
        public int x, y, maxW, maxH;
        public int cmx;
        public bool pointerIsDowning;
        private int maxScroll;
        private bool pressed;
        private int lastY;

        public ScrollNew(int x, int y, int w, int h, int itemH, int count, int maxScroll, bool vertical)
        {
            this.x = x;
            this.y = y;
            maxW = w;
            maxH = h;
            this.maxScroll = maxScroll;
        }

        public void updateMenuKey()
        {
            if (GameCanvas.isPointerDown)
            {
                if (pressed && GameCanvas.py != lastY)
                {
                    pointerIsDowning = true;
                    cmx += lastY - GameCanvas.py;
                }
                else if (!pressed)
                {
                    pressed = GameCanvas.isPointerHoldIn(x, y, maxW, maxH);
                }
                lastY = GameCanvas.py;
            }
            else if (pressed)
            {
                pressed = false;
            }
            else
            {
                pointerIsDowning = false;
            }
        }

        public void moveCamera()
        {
            cmx = System.Math.Max(0, System.Math.Min(cmx, maxScroll));
        }

        public void paint(mGraphics g)
        {
            if (maxScroll <= 0)
            {
                return;
            }
            int thumbH = System.Math.Max(10, maxH * maxH / (maxH + maxScroll));
            g.setColor(0x8B3A1A, 0.5f);
            g.fillRect(x + maxW - 4, y + (maxH - thumbH) * cmx / maxScroll, 3, thumbH);
        }
    }
}
