using UnityEngine;

/// <summary>
/// Marks the hero's body art, which the death animation hides.
/// </summary>
public class BodyBase : MonoBehaviour {
}
