namespace Mod.UI.Models
{
    /// <summary>
    /// One tab of the lucky-wheel screen as the server sends it. type is a LuckyWheelScr.LuckyType
    /// code. datas holds the widgets LuckyWheelScr builds for it; the card and code arrays are set
    /// by the client for the roll call and gift code tabs.
    /// </summary>
    public class PanelType
    {
        public string Name;
        public string Description;
        public int type;
        public long number;
        public Item[] items;
        public MyVector datas = new MyVector();
        // Empty until the client sets them, so a tab made from the constructor alone opens.
        public CardData[] cards = new CardData[0];
        public string[] codes;
        public bool[] codeUsed;
        public string[] codeNotes;
        public bool[] codeTanBinh;

        public PanelType(string name, string description, int type, long number, Item[] items)
        {
            Name = name;
            Description = description;
            this.type = type;
            this.number = number;
            this.items = items;
        }
    }

    /// <summary>
    /// One day of the roll call. action 0: can be claimed now, 1: claimed, anything else: waiting.
    /// </summary>
    public class CardData
    {
        public string caption;
        public int action;
        public Item[] items;
    }
}
