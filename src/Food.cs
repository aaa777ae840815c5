using UnityEngine;
using DG.Tweening;

/// <summary>
/// Something the hero eats: it is pushed away from the mouth, shrinks and is removed.
/// </summary>
public class Food : MonoBehaviour {
	[HideInInspector]
	public bool wasEaten;

	public void eat(Vector3 position, float force) {
		wasEaten = true;

		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if(body != null) {
			Vector2 away = transform.position - position;
			body.velocity = away.normalized * force;
		}

		transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(eaten);
	}

	private void eaten() {
		Destroy(gameObject);
	}
}
