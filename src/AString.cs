using System.Text;

/// <summary>
/// The engine's string: the text with its bytes (UTF-8, or Latin-1 when not UTF-8), as the pack
/// calls of AFileWrapper take them.
/// </summary>
public class AString
{
    private readonly string m_str;

    public AString(string str, bool bUtf8)
    {
        m_str = str ?? string.Empty;
        AnsiStr = (bUtf8 ? Encoding.UTF8 : Encoding.Latin1).GetBytes(m_str);
    }

    public byte[] AnsiStr { get; private set; }

    /// <summary>Length in bytes of AnsiStr.</summary>
    public int Length { get { return AnsiStr.Length; } }

    public override string ToString()
    {
        return m_str;
    }
}
