/*
 * Internal contract for objects that apply an effect through parameterless DoEffect.
 */
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
    interface IEffectable
    {
        void DoEffect();
    }
}
