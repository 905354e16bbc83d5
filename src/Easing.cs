/*
 * Easing curves of a progress f in [0,1]: each gives 0 at 0 and 1 at 1. Back and elastic
 * overshoot 1 on the way, so callers blend with Lerp.transition, which doesn't clamp.
 */
using UnityEngine;

public static class Easing {

	private const float BACK = 1.70158f;

	public static float easeInQuad(float f) {
		return f * f;
	}

	public static float easeInOutQuad(float f) {
		if (f < 0.5f) return 2 * f * f;
		return 1 - (-2 * f + 2) * (-2 * f + 2) / 2;
	}

	public static float easeInSine(float f) {
		return 1 - Mathf.Cos(f * Mathf.PI / 2);
	}

	public static float easeOutSine(float f) {
		return Mathf.Sin(f * Mathf.PI / 2);
	}

	public static float easeInOutSine(float f) {
		return -(Mathf.Cos(Mathf.PI * f) - 1) / 2;
	}

	public static float easeOutBack(float f) {
		float g = f - 1;
		return 1 + (BACK + 1) * g * g * g + BACK * g * g;
	}

	public static float easeOutElastic(float f) {
		if (f == 0 || f == 1) return f;
		return Mathf.Pow(2, -10 * f) * Mathf.Sin((f * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
	}

	public static float easeOutBounce(float f) {
		const float n = 7.5625f;
		const float d = 2.75f;
		if (f < 1 / d) return n * f * f;
		if (f < 2 / d) { f -= 1.5f / d; return n * f * f + 0.75f; }
		if (f < 2.5f / d) { f -= 2.25f / d; return n * f * f + 0.9375f; }
		f -= 2.625f / d;
		return n * f * f + 0.984375f;
	}
}
