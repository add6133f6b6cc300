using UnityEngine;

/// <summary>
/// Blob shadow of a trail piece; PathPiece removes it on High graphics, where real shadows are cast.
/// </summary>
public class ShadowReceiver : MonoBehaviour
{
}
