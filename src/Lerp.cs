/*
 * Straight-line blend between two vectors. f is not clamped: the eased progress of back and
 * elastic curves goes past 1, and the blend follows it past the target.
 */
using UnityEngine;

public static class Lerp {

	public static Vector3 transition(Vector3 from, Vector3 to, float f) {
		return from + (to - from) * f;
	}
}
