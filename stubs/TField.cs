// Stands in for the game client's text field. On touch devices the client opens the system
// keyboard in setTextBox; here that only gives the field focus.
public class TField
{
    public const int INPUT_ALPHA_NUMBER_ONLY = 1;
    // The client's key code for backspace.
    private const int KEY_CLEAR = -8;

    public int x, y, width, height;
    public string name = string.Empty;
    public bool isFocus;
    private string text = string.Empty;
    private int inputType;
    private int maxTextLenght = 500;

    public void setIputType(int type)
    {
        inputType = type;
    }

    public void setMaxTextLenght(int max)
    {
        maxTextLenght = max;
    }

    public void keyPressed(int keyCode)
    {
        char c = (char)keyCode;
        if (keyCode == KEY_CLEAR)
        {
            text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
        }
        else if (text.Length < maxTextLenght && (inputType != INPUT_ALPHA_NUMBER_ONLY || char.IsLetterOrDigit(c)))
        {
            text += c;
        }
    }

    public string getText()
    {
        return text;
    }

    public void setText(string s)
    {
        text = s;
    }

    public void setTextBox()
    {
        isFocus = true;
    }

    public void update()
    {
    }

    // The name shows while the field is empty.
    public void paint(mGraphics g)
    {
        g.setColor(isFocus ? 0xFFFFFF : 0xDDDDDD);
        g.fillRect(x, y, width, height);
        mFont.tahoma_7.drawString(g, text.Length > 0 ? text : name, x + 4, y + (height - 10) / 2, mFont.LEFT);
    }
}
