using System.Security.Cryptography;

/// <summary>
/// Math helpers.
/// </summary>
public static class CMath
{
    public static readonly MD5 Md5 = MD5.Create();

    /// <summary>
    /// The smallest power of two not below n (1 for n below 2).
    /// </summary>
    public static int get2Pow(int n)
    {
        int p = 1;
        while (p < n)
            p <<= 1;
        return p;
    }
}
