/*
 * Animates a hint marker by scale: on every enable it grows from zero past 0.8, settles at 0.6,
 * then pulses between about 0.65 and 0.85. DestroyThisGameObject stops the pulse, then spins,
 * lifts and fades the marker for half a second before deactivating it.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour 
{
    private bool bouncing = false;
    private Transform tr;

	void Awake() 
    {
        tr = transform;	
	}

    void OnEnable()
    {
       InitAndStart();
    }

    void InitAndStart()
    {
        // Resetting the colour undoes the fade left by an earlier DestroyAnimation, since the
        // object is only deactivated and can be enabled again.
        tr.localScale = new Vector3(0, 0);
        gameObject.GetComponent<tk2dSprite>().color = Color.white;
        StartCoroutine(BounceThisHint());
    }

    IEnumerator BounceThisHint()
    {
        bouncing = false;
        yield return StartCoroutine(FirstShowOfHint());
        bouncing = true;
        StartCoroutine(Bounce());
    }

    IEnumerator FirstShowOfHint()
    {     
        // At speed 2 the growth to 0.8 takes about 0.4 s and the shrink at half speed to 0.6 about
        // 0.2 s; the final assignment removes per-frame overshoot.
        int speed = 2;
        while (tr.localScale.x < 0.8)
        {
            tr.localScale += new Vector3(Time.deltaTime * speed, Time.deltaTime * speed);
            yield return null;
        }
        while (tr.localScale.x > 0.6)
        {
            tr.localScale -= new Vector3(Time.deltaTime * speed / 2.0f, Time.deltaTime * speed/2.0f);
            yield return null;
        }
        tr.localScale = new Vector3(0.6f, 0.6f);
        yield return null;
    }

    IEnumerator Bounce()
    {
        float speed = 0.25f;
        bool down = true;
        // bouncing is checked only between half-cycles, so a stop takes effect once the current
        // grow or shrink finishes.
        while (bouncing)
        {
            if (down)
            {
                while (tr.localScale.x > 0.65f)
                {
                    tr.localScale -= new Vector3(Time.deltaTime * speed, Time.deltaTime * speed);
                    yield return null;
                }
                down = false;
            }
            else
            {
                while (tr.localScale.x < 0.85f)
                {
                    tr.localScale += new Vector3(Time.deltaTime * speed, Time.deltaTime * speed);
                    yield return null;
                }
                down = true;
            }
        }
    }

    public void DestroyThisGameObject()
    {
        bouncing = false;
        StartCoroutine(DestroyAnimation());
    }

    IEnumerator DestroyAnimation()
    {        
        float time = 0;
        while (time < 0.5)
        {
            float deltaTime = Time.deltaTime;
            tr.rotation = Quaternion.Euler(new Vector3(0, 0, tr.eulerAngles.z + 300 * deltaTime));
            tr.position += new Vector3(0, deltaTime * 0.5f);
            GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, deltaTime * 2.0f);
            time += deltaTime;
            yield return new WaitForEndOfFrame();
        }    
        gameObject.SetActive(false); 
        yield return null;
    }   
}
