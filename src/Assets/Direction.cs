/*
 * Two-valued horizontal direction, Left or Right, with no neutral member.
 */
using UnityEngine;

namespace Assets
{
  public enum Direction
  {
    Left,
    Right
  }
}
