/*
 * Endless spawner: after each wait it instantiates a ball chosen by SpawnChanceManager at a random
 * spot within spawnRadius. Each ball gets the current vision flag and this spawner's force capped
 * at 750.
 */
using UnityEngine;
using System.Collections;

class SpawnPoint: MonoBehaviour
{
    public float respawnTime = 1;
    public float spawnRadius = 2;
    public float Force = 500f;

    private SpawnChanceManager chanceManager;

    private bool visionMode;
    
    private void Awake()
    {
        chanceManager = FindObjectOfType(typeof(SpawnChanceManager)) as SpawnChanceManager;
    }
    
    private IEnumerator Start()
    {
        while (true)
        {
            // Waits respawnTime plus 0 to 1 extra seconds, so a respawnTime of 1 spaces spawns 1
            // to 2 seconds apart.
            yield return new WaitForSeconds(respawnTime + Random.value);
            Vector2 temp = Random.insideUnitCircle;
            // The unit-circle point is laid flat on the x-z plane.
            Vector3 randomCircle = new Vector3(temp.x, 0, temp.y);

            var ball = Instantiate(chanceManager.GetGameObjectToInstantiate(), transform.position + (randomCircle * spawnRadius), Quaternion.identity) as GameObject;
            ball.GetComponent<BallBehaviour>().VisionMode = visionMode;
            ball.GetComponent<BallBehaviour>().ForceAmount = Mathf.Min(Force, 750f);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, spawnRadius);
    }

    public void ActivateVision()
    {
        visionMode = true;
    }
    public void DeactivateVision()
    {
        visionMode = false;
    }
}
