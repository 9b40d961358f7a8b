using System;
using System.Collections.Generic;
using Mod.CustomGraphics;

namespace Mod.UI
{
    /// <summary>
    /// Runs the highlight of a spin over the boxes of a tab. Loop walks the boxes in order, two
    /// whole laps and then on to the result; Random jumps between random boxes, the last jump on
    /// the result. Steps slow down near the end.
    /// </summary>
    public class LuckySpinner
    {
        public enum SpinMode
        {
            Loop,
            Random
        }

        private const int LAPS = 2;
        private const int JUMPS = 12;
        // Every step waits STEP_FRAMES; the last SLOW_STEPS wait more, up to 2 * SLOW_STEPS more.
        private const int STEP_FRAMES = 2;
        private const int SLOW_STEPS = 8;

        private static Random random = new Random();
        private List<int> path = new List<int>();
        private int step;
        private int wait;
        private bool spinning;
        private MyVector items;
        private Action onDone;

        public void Start(int result, SpinMode mode, MyVector boxes, MyVector items, Action onDone)
        {
            for (int i = 0; i < boxes.size(); i++)
            {
                ((ItemBox)boxes.elementAt(i)).setResult(false);
            }
            path.Clear();
            if (mode == SpinMode.Loop)
            {
                for (int i = 0; i <= LAPS * boxes.size() + result; i++)
                {
                    path.Add(i % boxes.size());
                }
            }
            else
            {
                int last = random.Next(boxes.size());
                for (int i = 0; i < JUMPS - 1; i++)
                {
                    path.Add(last);
                    // Never the same box twice in a row, so every jump shows.
                    last = (last + 1 + random.Next(boxes.size() - 1)) % boxes.size();
                }
                path.Add(result);
            }
            this.items = items;
            this.onDone = onDone;
            step = 0;
            wait = STEP_FRAMES;
            spinning = true;
            ((ItemBox)boxes.elementAt(path[0])).setResult(true);
        }

        public void update(MyVector boxes)
        {
            if (!spinning || --wait > 0)
            {
                return;
            }
            ((ItemBox)boxes.elementAt(path[step])).setResult(false);
            step++;
            ((ItemBox)boxes.elementAt(path[step])).setResult(true);
            int left = path.Count - 1 - step;
            if (left == 0)
            {
                finish();
                return;
            }
            wait = STEP_FRAMES + 2 * Math.Max(0, SLOW_STEPS - left);
        }

        /// <summary>
        /// Ends a running spin at once on its result.
        /// </summary>
        public void StopSpin(MyVector boxes)
        {
            if (!spinning)
            {
                return;
            }
            ((ItemBox)boxes.elementAt(path[step])).setResult(false);
            finish();
        }

        private void finish()
        {
            spinning = false;
            onDone();
            GameCanvas.startPopupDlg(items);
        }

        public bool IsSpinning()
        {
            return spinning;
        }
    }
}
