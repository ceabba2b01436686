/*
 * Holds a single string that callers read and replace; it starts as null.
 */
using Svelto.ServiceLayer;

internal sealed class TextHolder2
{
    string value;
    
    public TextHolder2()
    {
    }
    
    public string GetValue()
    {
        return value;
    }
    
    public void SetValue(string newValue)
    {
        value = newValue;
    }
}
