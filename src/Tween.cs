/*
 * Static coroutine helpers that animate a Transform's local position, scale or rotation; callers
 * run them with StartCoroutine on some MonoBehaviour. Each helper stops at once on a null
 * transform and advances once per frame after WaitForEndOfFrame. The move and scale helpers end by
 * setting the exact target. The bounce and rotation helpers run until the transform's GameObject
 * is no longer active in the hierarchy.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tween : MonoBehaviour {

	public static IEnumerator MoveToLocalPosition (Transform tr, Vector3 newPosition, float time) {
		if (tr == null)
			yield break;
		float elapsedTime = 0;
		while (elapsedTime < time) {
			// Lerp starts from the current position each frame, so the motion eases out.
			// unscaledDeltaTime keeps it running while timeScale is 0.
			tr.localPosition = Vector3.Lerp(tr.localPosition, newPosition, (elapsedTime/time));
			elapsedTime += Time.unscaledDeltaTime;
			yield return new WaitForEndOfFrame();
		}
		// for precision
		tr.localPosition = newPosition;
	}

	public static IEnumerator MoveToLocalPositionWithOvershoot (Transform tr, Vector3 newPosition, float speed, float sizeOfOvershoot) {
		if (tr == null)
			yield break;
		Vector3 direction = newPosition - tr.localPosition;
		direction.Normalize();
		float step = speed * Time.fixedDeltaTime;
		float time = 0;

		// Moves step units per frame until within 0.1 of the target. step comes from
		// fixedDeltaTime, so it does not depend on the frame time.
		while (Vector3.Distance(tr.localPosition, newPosition) > 0.1f) {
			tr.localPosition = Vector3.MoveTowards (tr.localPosition, newPosition, step);
			yield return new WaitForEndOfFrame();
		}
		// for precision
		tr.localPosition = newPosition;
		// A half-sine bump then follows along the approach direction. With speed 10 and
		// fixedDeltaTime 0.02, step is 0.2, and the bump lasts 1/(0.2×4) = 1.25 s, peaking at
		// sizeOfOvershoot after 0.625 s.
		while (time < 1/(step*4)) {
			tr.localPosition = newPosition + direction * Mathf.Sin (Mathf.PI * (time * step * 4)) * sizeOfOvershoot;
			time += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		tr.localPosition = newPosition;
	}

	public static IEnumerator ScaleToLocalScale (Transform tr, Vector3 newScale, float time) {
		if (tr == null)
			yield break;
		float elapsedTime = 0;
		while (elapsedTime < time) {
			tr.localScale = Vector3.Lerp(tr.localScale, newScale, (elapsedTime/time));
			// elapsedTime grows by fixedDeltaTime each frame, so the duration is counted in
			// frames: with 0.02 and time 1, it runs 50 frames.
			elapsedTime += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}
		// for precision
		tr.localScale = newScale;
	}

	public static IEnumerator ScaleToLocalScaleWithOvershoot (Transform tr, Vector3 newScale, float speed, float sizeOfOverShoot) {
		if (tr == null)
			yield break;
		float step = speed * Time.fixedDeltaTime;
		float time = 0;
		Vector3 direction = newScale - tr.localScale;
		direction.Normalize();
		while (Vector3.Distance(tr.localScale, newScale) > 0.1) {
			tr.localScale = Vector3.MoveTowards(tr.localScale, newScale, step);
			yield return new WaitForEndOfFrame();
		}
		// Same half-sine bump as the position version, applied to scale once it comes within 0.1
		// of newScale.
		while (time < 1/(step*4)) {
			tr.localScale = newScale + direction * Mathf.Sin (Mathf.PI * (time * step * 4)) * sizeOfOverShoot;
			time += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		tr.localScale = newScale;
	}

	public static IEnumerator BouncePositionUpwards (Transform tr, float distance, float speed) {
		if (tr == null)
			yield break;
		Vector3 defaultPosition = tr.localPosition;
		float time = 0f;
		while (tr.gameObject.activeInHierarchy) {
			// Swings between distance above and distance below defaultPosition. One full cycle
			// takes 2/speed in accumulated fixedDeltaTime, and a negative speed starts the swing
			// downward.
			tr.localPosition = defaultPosition + Vector3.up * distance * Mathf.Sin(Mathf.PI * (time * speed));
			time += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	public static IEnumerator BounceLocalScale (Transform tr, float maxChange, float speed) {
		if (tr == null)
			yield break;
		Vector3 defaultScale = tr.localScale;
		float time = 0f;
		while (tr.gameObject.activeInHierarchy) {
			tr.localScale = defaultScale + Vector3.one * maxChange * Mathf.Sin (Mathf.PI * (time * speed));
			time += Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	public static IEnumerator ConstantRotation2D (Transform tr, float speedAndDirection) {
		if (tr == null)
			yield break;
		while (tr.gameObject.activeInHierarchy) {
			tr.Rotate (Vector3.forward * Time.deltaTime * speedAndDirection);
			yield return new WaitForEndOfFrame();
		}
	}
	// random range but in min-max or -max - -min, there is no middle spot
	public static float AbsRange (float min, float max) {
		float rand = UnityEngine.Random.Range (min, max);
		return UnityEngine.Random.value < 0.5f ? rand : -rand;
	}
}
