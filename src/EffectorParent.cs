/*
 * Awake stores this object's transform statically so GetEffector can search its children for an
 * effector by type, returning null when none matches.
 */
using System;
using Assets.Scripts.Effectors;
using UnityEngine;

public class EffectorParent : MonoBehaviour
{
    private static Transform s_transform;

    private void Awake()
    {
        s_transform = this.transform;
    }

    public static HuskyEffector GetEffector(Type effectorType)
    {
        return s_transform.GetComponentInChildren(effectorType) as HuskyEffector;
    }
}
