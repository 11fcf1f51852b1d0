/*
 * Drives one spawned ball. On entering tagged triggers it fades and is pushed backward, or is
 * destroyed after a delay at the end. On touching the player it scores its color, shifts spawn
 * chances and raises the force of every spawn point, then destroys itself. Start caches the
 * managers and spawn points those steps use.
 */
using UnityEngine;
using System.Collections;

public class BallBehaviour : MonoBehaviour {
    
    public float ForceAmount = 3f;

    public Vector3 PositionToAddForce = Vector3.up;

    public float DestroyDelay = 3f;

    public AnimationCurve ColorCurve;
    
    public float CurveTimeAdjuster = .5f;

    public bool VisionMode;

    //===========CACHE==========
    private BallData ballData;
    private ScoreManager scoreManager;
    private SpawnChanceManager scManager;
    private SpawnPoint[] spawnPoints;
    private Color desiredColor;
    private float time;
    public Mesh InitialMesh;
    private Mesh desiredMesh;

    void Start()
    {
        ballData = GetComponent<BallData>();
        scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
        scManager = FindObjectOfType(typeof(SpawnChanceManager)) as SpawnChanceManager;
        spawnPoints = FindObjectsOfType<SpawnPoint>();
        // Balls spawned in vision mode skip both the reset to full opacity and the later fade.
        if (!VisionMode)
        {
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1);
            time = 0;
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "start")
        {
            if (!VisionMode)
            {
                StartCoroutine(ChangeColor());
            }
            // The push points along world back, and PositionToAddForce is a world-space point, not
            // a local offset.
            rigidbody.AddForceAtPosition(Vector3.back * ForceAmount, PositionToAddForce);
        }
        else if (c.tag == "end")
        {
            Destroy(gameObject, DestroyDelay);
        }
        else if (c.tag == "Player")
        {
            scoreManager.CalculateScore(ballData.mode);
            scManager.SetChance(ballData.mode);
            foreach (SpawnPoint spawnPoint in spawnPoints)
            {
                // Each caught ball adds 5 to every spawner's Force, which SpawnPoint caps at 750
                // when it hands ForceAmount to new balls.
                spawnPoint.Force += 5f;
            }
            Destroy(gameObject);
        }
        else if (c.tag == "redline")
        {
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0.4f);
        }
    }

    IEnumerator ChangeColor()
    {
        while (time < 1f)
        {
            renderer.material.color = Color.Lerp(renderer.material.color, new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0.4f), ColorCurve.Evaluate(time));
            // Fade speed scales with ForceAmount, so balls launched harder reach time 1 sooner.
            time += Time.deltaTime * ForceAmount * CurveTimeAdjuster;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
