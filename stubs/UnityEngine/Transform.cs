// Stand-in for the Unity engine's Transform and RectTransform: a plain parent/child hierarchy with local and world position, rotation and scale; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentValue;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] public Vector3 localPosition;
		[NonSerialized] public Quaternion localRotation = Quaternion.identity;
		[NonSerialized] public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public Transform root => parentValue is null ? this : parentValue.root;
		public int childCount => children.Count;
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
		/// a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position {
			get { return parentValue is null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue is null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentValue is null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies axis by axis and ignores rotation between levels, while Unity derives it from
		/// the world matrix: a child turned 90° about z under a parent scaled (2, 1, 1) gets (2, 1,
		/// 1) here and (1, 2, 1) in Unity.
		/// </summary>
		public Vector3 lossyScale => parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentValue is null ? p : parentValue.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (!(parentValue is null)) p = parentValue.InverseTransformPoint(p);
			return Vector3.Scale(Quaternion.Inverse(localRotation) * (p - localPosition), inverse(localScale));
		}
		// A flat axis (scale 0) maps to 0 rather than to infinity.
		static Vector3 inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		// Along its own axes, as Unity's Space.Self.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentValue?.children.Remove(this);
			// An object taken out of a kept tree stays kept, as it stays in Unity's kept scene.
			if (newParent is null && !(parentValue is null)) gameObject.kept = root.gameObject.kept;
			parentValue = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				localScale = newParent is null ? scale : Vector3.Scale(scale, inverse(newParent.lossyScale));
			}
			Loop.wake();
		}

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		// Puts the other transform in this one's place (AddComponent<RectTransform> on a plain object).
		internal static Transform replace(Transform old, Transform replacement) {
			replacement.gameObjectValue = old.gameObjectValue;
			replacement.gameObject.components[0] = replacement;
			replacement.localPosition = old.localPosition; replacement.localRotation = old.localRotation; replacement.localScale = old.localScale;
			replacement.parentValue = old.parentValue;
			if (!(replacement.parentValue is null)) replacement.parentValue.children[replacement.parentValue.children.IndexOf(old)] = replacement;
			replacement.children = old.children;
			foreach (Transform c in replacement.children) c.parentValue = replacement;
			old.destroyed = true;
			return replacement;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);

		// Anchors are not modelled: the anchored position is the local position.
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
