/*
 * Declares the file-reading operations: closing, buffered reads, string reads, seeking, position
 * queries and total length.
 */
using UnityEngine;
using System.IO;

public interface AFileBase
{
    bool Close();

    bool Read(byte[] pBuffer, int offset, int count, out int nReadLength);

    bool ReadString(out AString str);

    long GetPos();
    bool Seek(long lOffset, SeekOrigin origin);

    bool ResetPointer();

    long GetFileLength();
}
