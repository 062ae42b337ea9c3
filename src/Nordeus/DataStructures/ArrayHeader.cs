/*
 * Declares a byte-packed header of two pointer-sized fields, type followed by length.
 */
using System;
using System.Runtime.InteropServices;

namespace Nordeus.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ArrayHeader
    {
        public UIntPtr type;
        public UIntPtr length;
    }

}
