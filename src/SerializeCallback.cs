/*
 * Declares a callback that receives a BinaryWriter to write serialized data.
 */
using UnityEngine;
using System.IO;

public delegate void SerializeCallback(BinaryWriter bw);
