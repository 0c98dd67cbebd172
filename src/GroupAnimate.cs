/*
 * A group button that can pulse as a hint, and whose run switches scenes through SceneHandle from
 * current to next. prepare caches the transform, so StartAnimate and StopAnimate rely on prepare
 * having run first. The pulse grows the button by at most 5% in x and y and returns it to unit
 * scale when stopped.
 */
using UnityEngine;
using System.Collections;
using AlmeVik;

public class GroupAnimate : ButtonOneClick, IAnimate
{
    public Scene current;
    public Scene next;

    private static float scale = 0.05f;
    Transform tf;
    private bool _isAnimating;

    public void StartAnimate()
    {
        _isAnimating = true;
        tf.localScale = Vector3.one;
        StartCoroutine(Animated());
    }

    public void StopAnimate()
    {
        _isAnimating = false;
        tf.localScale = Vector3.one;

    }

    IEnumerator Animated()
    {
        while (_isAnimating)
        {
            // Scale swings between 1 and 1 + scale. Time.time * scale takes 1 second to cover
            // scale, so each half of the pulse lasts 1 second.
            tf.localScale = new Vector3(1 + Mathf.PingPong(Time.time * scale, scale), 1 + Mathf.PingPong(Time.time * scale, scale), 1);
            yield return new WaitForEndOfFrame();
        }
    }

    override public void prepare()
    {
        tf = transform;
    }

    override public void run()
    {
        SceneHandle.instance.Animating(next, current);
    }
}
