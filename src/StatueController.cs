/*
 * Bobs the object vertically: y follows Curve over a 0–1 ping-pong of time times Speed, scaled by
 * Length.
 */
using UnityEngine;

public class StatueController : MonoBehaviour {

    public BallMode mode;
    public float Speed;
    public AnimationCurve Curve;
    public float Length;
    void Update()
    {
        float value = Curve.Evaluate(Mathf.PingPong(Time.time * Speed, 1));
        transform.position = new Vector3(transform.position.x, value*Length, transform.position.z);
    }
}
