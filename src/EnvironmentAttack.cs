using UnityEngine;

/// <summary>
/// Marks the part of a tree (EntityTree) that attacks from the environment would come from.
/// </summary>
public class EnvironmentAttack : MonoBehaviour
{
}
