using System;

namespace Mod.CustomGraphics
{
    /// <summary>
    /// An image button with a caption. paint keeps the position it is drawn at for the hit test.
    /// An active button (the current tab, a claimed card) is drawn held and takes no tap.
    /// </summary>
    public class ButtonCustom
    {
        public int x, y, w, h;
        public mFont font = mFont.tahoma_7b_white;
        public mFont fontHold;
        private Action<object> callback;
        private string caption;
        private Image img, imgF;
        public bool active;

        public ButtonCustom(int w, int h, Action<object> callback, string caption, Image img, Image imgF)
        {
            this.w = w;
            this.h = h;
            this.callback = callback;
            this.caption = caption;
            this.img = img;
            this.imgF = imgF;
        }

        public void paint(mGraphics g, int x, int y)
        {
            this.x = x;
            this.y = y;
            bool held = active || GameCanvas.isPointerDown && GameCanvas.isPointerHoldIn(x, y, w, h);
            Image image = held ? imgF : img;
            if (image != null)
            {
                // Centred on the button, so art of another size still sits over its hit box.
                g.drawImage(image, x + (w - image.getWidth()) / 2, y + (h - image.getHeight()) / 2, 0);
            }
            else
            {
                g.setColor(held ? 0x8B3A1A : 0xCE5E0C);
                g.fillRect(x, y, w, h, 4);
            }
            (held && fontHold != null ? fontHold : font).drawString(g, caption, x + w / 2, y + (h - 10) / 2, mFont.CENTER);
        }

        /// <summary>
        /// Calls back with param when a tap is released inside the button; scrollOffset moves the
        /// button up by the distance its list is scrolled.
        /// </summary>
        public void updateKey(object param, int scrollOffset)
        {
            if (!active && GameCanvas.isPointerJustRelease && GameCanvas.isPointerClick
                && GameCanvas.isPointerHoldIn(x, y - scrollOffset, w, h))
            {
                callback(param);
            }
        }

        public void setActive(bool active)
        {
            this.active = active;
        }

        public void setCaption(string caption)
        {
            this.caption = caption;
        }
    }
}
