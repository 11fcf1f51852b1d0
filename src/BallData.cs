/*
 * Color modes, and a component that tags a ball with one.
 */
using UnityEngine;

public enum BallMode
{
    Green,
    Blue,
    Red,
}

class BallData: MonoBehaviour
{
    public BallMode mode;
}
