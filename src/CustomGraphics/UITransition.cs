using System;

namespace Mod.CustomGraphics
{
    /// <summary>
    /// Slides a panel in from fromY to 0 and back out. Each step covers 1/speed of the distance
    /// left, at least 1 px, so the slide slows down as it arrives.
    /// </summary>
    public class UITransition
    {
        public bool isDone;
        public bool closing;
        private int speed;
        private int fromY;
        private int y;
        private int targetY;

        public UITransition(int speed, int fromX, int fromY)
        {
            this.speed = speed;
            this.fromY = fromY;
            y = fromY;
            targetY = fromY;
        }

        public void show()
        {
            closing = false;
            isDone = false;
            y = fromY;
            targetY = 0;
        }

        public void close()
        {
            closing = true;
            isDone = false;
            targetY = fromY;
        }

        public void update()
        {
            int d = targetY - y;
            if (d != 0)
            {
                y += d / speed != 0 ? d / speed : Math.Sign(d);
            }
            isDone = y == targetY;
        }

        public int getY()
        {
            return y;
        }
    }
}
