using UnityEngine;

/// <summary>
/// Base of the ghost states.
/// </summary>
public class TaldavelMonoBehaviour : MonoBehaviour
{
}
