/*
 * Plays an unlock animation as a coroutine the caller starts. The lock spins and drops. Once it is
 * below y -1 it also fades along with its label, while the unlocked object grows from zero. Past y
 * -3 the unlocked object is snapped to full size and the locked object is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LockUnlocking : MonoBehaviour {

	public GameObject locked;
	public GameObject unlocked;
	public GameObject lockedLock;
	public tk2dSprite lockedLockSprite;
	public TMPro.TextMeshPro lockedText;

	public IEnumerator UnlockMe () {
		unlocked.transform.localScale = Vector3.zero;
		unlocked.SetActive (true);
		while (lockedLock.transform.localPosition.y > -1) {
			lockedLock.transform.localRotation = Quaternion.Euler (new Vector3 (0,0,lockedLock.transform.localRotation.eulerAngles.z - Time.fixedDeltaTime * 300));
			lockedLock.transform.localPosition += Vector3.down * Time.fixedDeltaTime * 4;
			lockedText.fontSize += Time.fixedDeltaTime * 5;
			yield return new WaitForEndOfFrame();
		}
		// The steps use fixedDeltaTime, so they are counted per frame, not per second. With a
		// value of 0.02, each frame the lock drops 0.08 and spins 6 degrees, alpha falls 0.04 and
		// scale rises 0.04. Starting from y -1, all of them finish together after about 25 frames.
		while (lockedLock.transform.localPosition.y > -3) {
			lockedLock.transform.localRotation = Quaternion.Euler (new Vector3 (0,0,lockedLock.transform.localRotation.eulerAngles.z - Time.fixedDeltaTime * 300));
			lockedLock.transform.localPosition += Vector3.down * Time.fixedDeltaTime * 4;
			lockedLockSprite.color -= new Color (0,0,0, Time.fixedDeltaTime * 2);
			lockedText.fontSize += Time.fixedDeltaTime * 5;
			lockedText.color -= new Color (0,0,0, Time.fixedDeltaTime * 2);
			unlocked.transform.localScale += Vector3.one * Time.fixedDeltaTime * 2;
			yield return new WaitForEndOfFrame();
		}
		unlocked.transform.localScale = Vector3.one;
		locked.SetActive (false);
		yield return null;
	}
}
