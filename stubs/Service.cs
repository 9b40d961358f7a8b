// Stands in for the game client's link to the server. Nothing is sent: each message is recorded
// with its name and arguments, for the example to print and the tests to read.
using System.Collections.Generic;

public class Service
{
    private static Service instance = new Service();
    public List<string> messages = new List<string>();

    public static Service gI()
    {
        return instance;
    }

    public void SendLuckyGiftCode(string code)
    {
        messages.Add("SendLuckyGiftCode " + code);
    }

    public void SendCrackBall(int type, int tab, int quantity)
    {
        messages.Add("SendCrackBall " + type + " " + tab + " " + quantity);
    }

    public void SendRollCall(int type, int tab, int index)
    {
        messages.Add("SendRollCall " + type + " " + tab + " " + index);
    }
}
