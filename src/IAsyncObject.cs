/*
 * Declares a two-value direction enum, Forward or Backward.
 */
using UnityEngine;


public enum DIRECTION
{
    Forward,
    Backward
}
