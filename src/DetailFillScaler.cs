/*
 * A FillScaler with no changes that requires a ScalableFill on its object.
 */
using UnityEngine;

[RequireComponent(typeof(ScalableFill))]
[ExecuteInEditMode()]
public class DetailFillScaler : FillScaler
{
}
