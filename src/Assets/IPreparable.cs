/*
 * Contract for objects that need one parameterless Prepare step, returning nothing.
 */
using UnityEngine;

namespace Assets
{
    public interface IPreparable
    {
        void Prepare();
    }
}
