/// <summary>
/// Named integer counter that achievements compare against their minimums; SetValue overwrites it
/// and AddValue adds to it, including negative amounts.
/// </summary>
public class Property {
	public string mName;
    public int mValue;
    public Property(string theName, int theInitialValue)
    {
    mName = theName;
    mValue = theInitialValue;
}

public string GetName()
{
    return mName;
}

public int GetValue()
{
    return mValue;
}

public void SetValue(int theValue)
{
    mValue = theValue;
}

public void AddValue(int theValue)
{
    mValue += theValue;
    }
}
