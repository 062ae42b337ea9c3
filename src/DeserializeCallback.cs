/*
 * Declares a callback that receives a BinaryReader to read serialized data.
 */
using UnityEngine;
using System.IO;

public delegate void DeserializeCallback(BinaryReader br);
