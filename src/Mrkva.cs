/*
 * Plays a pop-in and bounce animation for a sprite and its shadow each time the object is enabled.
 * DestroyThisGameObject fades both out and disables the object, so the next enable replays the
 * whole sequence.
 */
using UnityEngine;
using System.Collections;

public class Mrkva : MonoBehaviour {

    public Transform mrkva;
    public Transform mrkvaShadow;

    void OnEnable()
    {
        InitAndStart();
    }

    /// <summary>
    /// Initialization of movement and animation of star
    /// </summary>
    void InitAndStart()
    {
        mrkva.localPosition = new Vector3(-0.07f, 0.7f);
        // Scales start at zero and colors return to opaque white, undoing the fade of an earlier
        // DestroyAnimation.
        mrkva.localScale = new Vector3(0, 0);
        mrkvaShadow.localScale = new Vector3(0, 0);

        mrkva.GetComponent<tk2dSprite>().color = Color.white;
        mrkvaShadow.GetComponent<tk2dSprite>().color = Color.white;

        StartCoroutine(BounceThisStar());
    }

    IEnumerator BounceThisStar()
    {
        yield return StartCoroutine(FirstShowOfStar());

        StartCoroutine(Tween.BouncePositionUpwards(mrkva.transform, 0.2f, 1.0f));
        StartCoroutine(Tween.BounceLocalScale(mrkvaShadow.transform, 0.15f, -1.0f));
    }

    IEnumerator FirstShowOfStar()
    {
        // At speed 2 the scale grows by about 2 per second, so it reaches 1 in about half a
        // second; the shadow grows vertically at 90% of that rate.
        int speed = 2;
        while (mrkva.localScale.x < 1)
        {
            mrkva.localScale += new Vector3(Time.deltaTime * speed, Time.deltaTime * speed);
            mrkvaShadow.localScale += new Vector3(Time.deltaTime * speed, Time.deltaTime * speed * 9.0f / 10.0f);
            yield return null;
        }

        mrkva.localScale = Vector3.one;
        mrkvaShadow.localScale = Vector3.one *0.9f; //shadow is smaller

        yield return null;
    }

    public void DestroyThisGameObject()
    {
        StartCoroutine(DestroyAnimation());
    }

    IEnumerator DestroyAnimation()
    {
        float time = 0;
        while (time < 0.2)
        {
            // Steps by fixedDeltaTime each frame, so with a step of 0.02 the loop runs ten times
            // and alpha drops by 0.1 per step to zero.
            float step = Time.fixedDeltaTime;
            mrkva.position += new Vector3(0f, step *0.2f);
            mrkva.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, step * 5);
            mrkvaShadow.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, step * 5);
            time += step;
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);

        yield return null;
    }
}
