namespace Mod.CustomGraphics
{
    /// <summary>
    /// A roll call card: the caption at the top, its item boxes in a row under it and its button
    /// centred at the bottom, all placed from x, y and the size of img. The button keeps that
    /// unscrolled place; LuckyWheelScr subtracts the scroll offset for its hit test.
    /// </summary>
    public class Card
    {
        public ButtonCustom button;
        private string caption;
        private int x, y;
        private Image img, imgF;
        private ItemBox[] boxes;

        private const int BOX = 25, BOX_GAP = 2;

        public Card(string caption, int x, int y, Image img, ButtonCustom button, ItemBox[] boxes, Image imgF)
        {
            this.caption = caption;
            this.x = x;
            this.y = y;
            this.img = img;
            this.button = button;
            this.boxes = boxes;
            this.imgF = imgF;
            int rowW = boxes.Length * (BOX + BOX_GAP) - BOX_GAP;
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].x = x + (img.getWidth() - rowW) / 2 + i * (BOX + BOX_GAP);
                boxes[i].y = y + 16;
            }
            button.x = x + (img.getWidth() - button.w) / 2;
            button.y = y + img.getHeight() - button.h - 4;
        }

        public void paint(mGraphics g)
        {
            // Claimed and waiting cards have an active button.
            g.drawImage(imgF != null && button.active ? imgF : img, x, y, 0);
            mFont.tahoma_7b_dark.drawString(g, caption, x + img.getWidth() / 2, y + 4, mFont.CENTER);
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].paint(g);
            }
            button.paint(g, button.x, button.y);
        }

        public void updateKey(int index, int scrollOffset)
        {
            button.updateKey(index, scrollOffset);
        }
    }
}
