/// <summary>
/// The int that the table records keep; it converts to and from int both ways.
/// </summary>
public struct EInt
{
    private int m_Value;

    public EInt(int value)
    {
        m_Value = value;
    }

    public static implicit operator int(EInt value)
    {
        return value.m_Value;
    }

    public static implicit operator EInt(int value)
    {
        return new EInt(value);
    }

    public override string ToString()
    {
        return m_Value.ToString();
    }
}
