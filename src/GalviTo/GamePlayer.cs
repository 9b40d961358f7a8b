namespace Mod.GalviTo
{
    public class GamePlayer
    {
        // Set by the client: true on PC, false on touch devices.
        public static bool isPC;
    }
}
