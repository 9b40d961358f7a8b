using System;

namespace Mod.CustomGraphics
{
    /// <summary>
    /// One cell with an item: its frame, the item's icon and the quantity when over 1. A null item
    /// leaves the cell empty. Only a box made with isBox takes taps; it is drawn held while
    /// pressed. setResult marks the cell, as the spinner's highlight and the result do.
    /// </summary>
    public class ItemBox
    {
        public int x, y, w, h;
        private Item item;
        private bool isBox;
        private Action<int> callback;
        private Image img, imgF;
        private bool result;

        public ItemBox(int x, int y, int w, int h, Item item, bool isBox, Action<int> callback, Image img, Image imgF)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.item = item;
            this.isBox = isBox;
            this.callback = callback;
            this.img = img;
            this.imgF = imgF;
        }

        public void paint(mGraphics g)
        {
            bool held = result || isBox && GameCanvas.isPointerDown && GameCanvas.isPointerHoldIn(x, y, w, h);
            Image image = held ? imgF : img;
            if (image != null)
            {
                g.drawImage(image, x, y, 0);
            }
            else
            {
                g.setColor(held ? 0xFFD800 : 0x8B3A1A);
                g.fillRect(x, y, w, h);
            }
            if (item == null)
            {
                return;
            }
            SmallImage.drawSmallImage(g, item.template.iconID, x + w / 2, y + h / 2, 0, 3);
            if (item.quantity > 1)
            {
                mFont.tahoma_7_yellow.drawString(g, item.quantity + "", x + w - 2, y + h - 11, mFont.RIGHT);
            }
        }

        public void updateKey(int index)
        {
            if (isBox && GameCanvas.isPointerJustRelease && GameCanvas.isPointerClick && GameCanvas.isPointerHoldIn(x, y, w, h))
            {
                callback(index);
            }
        }

        public void setResult(bool result)
        {
            this.result = result;
        }
    }
}
