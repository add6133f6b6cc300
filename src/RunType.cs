/*
 * Distinguishes a normal run from a special run; NormalRun is the default value.
 */
using UnityEngine;

public enum RunType
{
    NormalRun,
    SpecialRun
}
