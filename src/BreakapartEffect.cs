using UnityEngine;

/// <summary>
/// Throws pieces out from the object in random directions, spinning, as if it broke apart.
/// </summary>
public class BreakapartEffect : MonoBehaviour {
	public GameObject[] pieces;

	public void apply(int numPieces, float minForce, float maxForce, float minTorque, float maxTorque) {
		for(int i = 0; i < numPieces; i++) {
			GameObject piece = Instantiate(pieces[i % pieces.Length]);
			piece.transform.position = transform.position;

			Rigidbody2D body = piece.GetComponent<Rigidbody2D>();
			body.AddForce(MathUtils.getForceFromAngle(Random.Range(0f, 360f), Random.Range(minForce, maxForce)));
			body.AddTorque(Random.Range(minTorque, maxTorque));
		}
	}
}
