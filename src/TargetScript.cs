/*
 * Animates a target marker: it pops the marker in with a rising sprite and a growing shadow, keeps
 * both bouncing, and HideTarget reverses this. ShowTarget also picks the sprite and the object's
 * tag, and Bunny reacts to the hint tag. The two bounce coroutines are stored in fields, set by
 * ShowTarget, so that HideTarget can stop them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetScript : MonoBehaviour
{
    public Transform mainSprite;
    public Transform shadow;

    private IEnumerator bouncePos;
    private IEnumerator bounceSca;

    // Use this for initialization
    void Start ()
    {
        // Starts hidden at zero scale with the sprite at y -0.35, the same rest state that
        // HideTarget restores.
        mainSprite.localScale = Vector3.zero;
        mainSprite.localPosition = new Vector3(0f,-0.5f)+Vector3.up*0.15f;
        shadow.localScale = Vector3.zero;
    }
    
    public IEnumerator ShowTarget(bool hintOrNot)       //Shows the target sho the user knows where to put a star...if true it appears as a 3d target for using as a hint
    {
        if (hintOrNot==true)
        {                                                                                          
            mainSprite.gameObject.GetComponent<tk2dSprite>().SetSprite(62);
            // Bunny.TriggerEnteredFromBox checks colliders for this tag to pick up a hint.
            this.gameObject.tag = "hint";
        }
        else
        {
            mainSprite.gameObject.GetComponent<tk2dSprite>().SetSprite(14);
            this.gameObject.tag = "Untagged";
        }

        // Created here but started only after the pop-in ends.
        bouncePos = Tween.BouncePositionUpwards(mainSprite.transform, 0.2f, 1f);
        bounceSca = Tween.BounceLocalScale(shadow.transform, 0.15f, -1f);

        // Each frame the scale grows by 3 × fixedDeltaTime, the shadow at 0.9 of that rate and y
        // at half of it. So when the scale reaches 1 the sprite has risen 0.5, from -0.35 to 0.15,
        // and the values are then snapped exactly.
        while (mainSprite.localScale.x < 1f)
        {
            mainSprite.localScale += Vector3.one*Time.fixedDeltaTime*3f;
            shadow.localScale += Vector3.one* Time.fixedDeltaTime * 3f * 9f/10f;

            mainSprite.localPosition += new Vector3(0f,Time.fixedDeltaTime * 3f/2f);
            yield return new WaitForEndOfFrame();
        }
        mainSprite.localScale = Vector3.one;
        mainSprite.localPosition = Vector3.up * 0.15f;
        shadow.localScale = Vector3.one * 0.9f;

        yield return null;

        // The bounces start only if the object is still active, because Unity won't start a
        // coroutine on an inactive object.
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine(bouncePos);
        }
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine(bounceSca);
        }

        yield return null;
    }


    /// <summary>
    /// Shrinks and lowers the marker with the same per-frame steps as ShowTarget until the scale
    /// reaches 0, then snaps to the hidden rest state. Bunny calls it near the end of a walk and
    /// when a hint is taken.
    /// </summary>
    public IEnumerator HideTarget()                     //Hide it when first star is placed
    {
        StopCoroutine(bouncePos);
        StopCoroutine(bounceSca);

        while (mainSprite.localScale.x > 0f)
        {
            mainSprite.localScale -= Vector3.one * Time.fixedDeltaTime * 3f;
            shadow.localScale -= Vector3.one * Time.fixedDeltaTime * 3f * 9f / 10f;

            mainSprite.localPosition -= new Vector3(0f, Time.fixedDeltaTime * 3f / 2f);

            yield return new WaitForEndOfFrame();
        }
        mainSprite.localScale = Vector3.zero;
        mainSprite.localPosition = new Vector3(0f, -0.5f) + Vector3.up * 0.15f;
        shadow.localScale = Vector3.zero;

        yield return null;
    }
}
