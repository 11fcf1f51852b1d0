using UnityEngine;

public class Rotate : MonoBehaviour {

    public float Speed;

	// Update is called once per frame
    void Update()
    {
        // Spins about Y at 270 degrees per second times Speed.
        transform.Rotate(0, 270 * Time.deltaTime * Speed, 0);
    }
}
