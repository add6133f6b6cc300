using UnityEngine;

namespace Assets
{
    /// <summary>
    /// A tree or a rock of a trail piece. Prepare turns it to a random heading before the piece
    /// merges the block meshes.
    /// </summary>
    public class Obstacle : MonoBehaviour, IPreparable
    {
        public void Prepare()
        {
            transform.rotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * transform.rotation;
        }
    }
}
