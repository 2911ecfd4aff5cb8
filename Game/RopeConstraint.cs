/*
 * Serializable enum naming three axis pairs, plus None, for ropes.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum RopeConstraint
{
    X_Y,
    Y_Z,
    Z_X,
    None
}
