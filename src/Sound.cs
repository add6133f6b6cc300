/*
 * Identifies two sound cues, Steps and TreeHit; Steps is the default value.
 */
using UnityEngine;
using UnityEngine.Audio;


public enum Sound
{
    Steps,
    TreeHit
}
