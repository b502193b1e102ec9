using UnityEngine;

public static class Rigidbody2DExt
{
    public static void AddExplosionForce(this Rigidbody2D rb, float explosionForce, Vector2 explosionPosition, float explosionRadius, float upwardsModifier = 0.0F, ForceMode2D mode = ForceMode2D.Force) {
			var explosionDir = rb.position - explosionPosition;
			var explosionDistance = explosionDir.magnitude;


			if (upwardsModifier == 0)
				explosionDir /= explosionDistance;
			else
			{

				explosionDir.y += upwardsModifier;
				explosionDir.Normalize();
			}

			// Strength falls off linearly to zero at explosionRadius and stays zero beyond it. It
			// is measured from the transform, not rb.position.
			float calculatedForce=explosionRadius-Vector2.Distance(explosionPosition,rb.gameObject.transform.position);
			if (calculatedForce < 0)
			{
				calculatedForce = 0;
			}
			// The offset is not normalised, so the magnitude is (radius − d)·force·d. Radius 5,
			// distance 2, force 10 gives 3·10·2 = 60.
			Vector2 force = calculatedForce * explosionForce * (new Vector2(rb.gameObject.transform.position.x, rb.gameObject.transform.position.y) - explosionPosition);
			rb.AddForce(force, mode);
		}

}
