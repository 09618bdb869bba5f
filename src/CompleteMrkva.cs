/*
 * Pops an object into view. Awake shrinks it to zero. ShowMrkva acts only while the object is
 * active: it restarts from zero and grows x and y by 5 per second until x passes 0.9. It then
 * snaps to full scale and plays the particle system.
 */
using UnityEngine;
using System.Collections;

public class CompleteMrkva : MonoBehaviour {

	Transform tr;
	public ParticleSystem ps;

	void Awake () {
		tr = transform;
		tr.localScale = Vector3.zero;
	}

	public void ShowMrkva () {
		if (gameObject.activeInHierarchy)
			tr.localScale = Vector3.zero;
		if (gameObject.activeInHierarchy)
			StartCoroutine (Resize ());
	}

	IEnumerator Resize () {
		while (tr.localScale.x < 0.9) {
			tr.localScale += new Vector3 (Time.deltaTime * 5, Time.deltaTime * 5);
			yield return new WaitForEndOfFrame();
		}
		tr.localScale = Vector3.one;
		ps.Play ();
	}
}
