using UnityEngine;

/// <summary>
/// Marks a Vector2 field as a range (x = from, y = to) between min and max.
/// </summary>
public class MinMaxSliderAttribute : PropertyAttribute {
	public readonly float min;
	public readonly float max;

	public MinMaxSliderAttribute(float min, float max) {
		this.min = min;
		this.max = max;
	}
}
