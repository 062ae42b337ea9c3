/*
 * Declares CounterHandle, a callback that takes no arguments and returns nothing.
 */
using UnityEngine;

public delegate void CounterHandle();
