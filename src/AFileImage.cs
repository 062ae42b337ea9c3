using System;
using System.IO;

/// <summary>
/// A whole file read into memory from the opened packs or loose from the data folders
/// (AFileWrapper), then read in order or as a stream.
/// </summary>
public class AFileImage
{
    private byte[] m_buffer;
    private int m_pos;

    /// <summary>
    /// bDiskPath: the path may also name a file on disk as it is (full or relative to the working
    /// folder); that file is read before the packs.
    /// </summary>
    public bool Open(AString strPath, bool bDiskPath)
    {
        string path = strPath.ToString();
        m_buffer = bDiskPath && File.Exists(path) ? File.ReadAllBytes(path) : AFileWrapper.ReadFile(path);
        m_pos = 0;
        return m_buffer != null;
    }

    public Stream GetStream()
    {
        return new MemoryStream(m_buffer, false);
    }

    /// <summary>
    /// Reads up to count bytes from the current position into pBuffer at offset; false once the
    /// end is reached and nothing was read.
    /// </summary>
    public bool Read(byte[] pBuffer, int offset, int count, out int nReadLength)
    {
        nReadLength = Math.Max(0, Math.Min(count, m_buffer.Length - m_pos));
        Buffer.BlockCopy(m_buffer, m_pos, pBuffer, offset, nReadLength);
        m_pos += nReadLength;
        return nReadLength > 0;
    }

    /// <summary>Moves the read position (AFileBase.Seek); false when it would leave the file.</summary>
    public bool Seek(long lOffset, SeekOrigin origin)
    {
        long pos = lOffset + (origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? m_pos : m_buffer.Length);
        if (pos < 0 || pos > m_buffer.Length)
            return false;
        m_pos = (int)pos;
        return true;
    }

    public byte[] GetBuffer()
    {
        return m_buffer;
    }

    public bool Close()
    {
        m_buffer = null;
        return true;
    }
}
