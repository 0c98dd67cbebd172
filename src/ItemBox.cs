/*
 * A colour box that pulses its scale while hinted. StartAnimate begins the pulse coroutine, and
 * StopAnimate ends it and restores unit scale. The pulse swings the scale from 1 to 1.3, with each
 * half taking 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class ItemBox : MonoBehaviour, IAnimate {

    private static float scale = 0.3f;
    private Transform tf;
    private bool _isAnimating;

    private void Awake()
    {
        tf = transform;
    }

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
            tf.localScale = new Vector3(1 + Mathf.PingPong(Time.time, scale), 1 + Mathf.PingPong(Time.time, scale), 1);
            yield return new WaitForEndOfFrame();
        }
    }
}
