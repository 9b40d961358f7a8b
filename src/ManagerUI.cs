namespace Mod.UI
{
    /// <summary>
    /// The mod's images, loaded when the class is first used. A missing file leaves null, and the
    /// screens draw a plain shape instead.
    /// </summary>
    public class ManagerUI
    {
        public static Image btnClose = load("btnClose");
        public static Image btnBox25 = load("btnBox25"), btnBox25F = load("btnBox25F");
        public static Image btnBox34 = load("btnBox34"), btnBox34F = load("btnBox34F");
        public static Image btnMenuBar = load("btnMenuBar"), btnMenuBarF = load("btnMenuBarF");
        public static Image btnPlay = load("btnPlay"), btnPlayF = load("btnPlayF");
        public static Image btnStop = load("btnStop"), btnStopF = load("btnStopF");
        public static Image card01 = load("card01");
        public static Image panel0 = load("panel0"), panel1 = load("panel1"), panel2 = load("panel2");
        public static Image panel3 = load("panel3"), panel4 = load("panel4"), panel5 = load("panel5");

        private static Image load(string name)
        {
            return GameCanvas.loadImage("/mainImage/luckywheel/" + name + ".png");
        }
    }
}
