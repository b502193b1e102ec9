/*
 * Adds an explosion-style push to Rigidbody2D. The direction runs from the explosion point to the
 * body, optionally tilted upward, and the strength falls off linearly to zero at the radius.
 */
using UnityEngine;

public static class Rigidbody2DExt
{
    public static void AddExplosionForce(this Rigidbody2D rb, float explosionForce, Vector2 explosionPosition, float explosionRadius, float upwardsModifier = 0.0F, ForceMode2D mode = ForceMode2D.Force) {
			var explosionDir = rb.position - explosionPosition;
			var explosionDistance = explosionDir.magnitude;


			// With no upward tilt, dividing by the distance gives the unit direction directly.
			if (upwardsModifier == 0)
				explosionDir /= explosionDistance;
			else
			{

				// The tilt is added before normalizing, so a larger modifier bends the push
				// further toward +y without changing its length.
				explosionDir.y += upwardsModifier;
				explosionDir.Normalize();
			}

			// The distance is taken from the transform position. Beyond the radius this goes
			// negative and is clamped to 0, so distant bodies get no push; for example, radius 5
			// and distance 3 give 2.
			float calculatedForce=explosionRadius-Vector2.Distance(explosionPosition,rb.gameObject.transform.position);
			if (calculatedForce < 0)
			{
				calculatedForce = 0;
			}
			// The magnitude is (radius − d)·force, along the direction tilted up by upwardsModifier.
			Vector2 force = calculatedForce * explosionForce * explosionDir;
			rb.AddForce(force, mode);
		}

}
