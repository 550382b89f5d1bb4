/*
 * ScriptableObject base whose DATA_VERSION integer is serialized with every derived data asset.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject {
    public int DATA_VERSION;
}
