/*
 * Pushes a Rigidbody2D away from explosionPosition, tilted upward when upwardsModifier is nonzero.
 */
using UnityEngine;
using System;

public static class Rigidbody2DExt
{
    public static void AddExplosionForce(this Rigidbody2D rb, float explosionForce, Vector2 explosionPosition, float explosionRadius, float upwardsModifier = 0.0F, ForceMode2D mode = ForceMode2D.Force)
    {
        var dir = (rb.position - explosionPosition);
        float wearoff = dir.magnitude;
        if (upwardsModifier == 0)
            dir /= wearoff;
        else
        {
            dir.y += upwardsModifier;
            dir.Normalize();
        }
        // Lerp clamps its factor to 0..1. At distance 1 with radius 4 the push is 0.75 ×
        // explosionForce, and at or beyond the radius it is zero.
        rb.AddForce(Mathf.Lerp(0, explosionForce, (1 - wearoff / explosionRadius)) * dir, mode);
    }
}
