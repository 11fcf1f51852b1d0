/*
 * Turns per-color player abilities on and off: each call enables or disables the statues whose
 * mode matches, then applies a red speed boost, a green vision flag on every spawn point, or a
 * blue shrink. Start must run before either call, because it caches the player, its starting scale
 * and all spawn points. Shrink and Bloat are coroutines that share sizeDecreased, so starting one
 * makes the other's loop condition false and that one stops on its next pass.
 */
using UnityEngine;
using System.Collections;

public class AbilityManager : MonoBehaviour
{
    public StatueController[] statueControllers;
    public float ScaleTime = .2f;
    /// <summary>
    /// Added to MoveSpeed on red activation and subtracted on deactivation; changing it between the
    /// two calls leaves the speed offset.
    /// </summary>
    public float SpeedMultiplier;

    //=============CACHE=============
    private PlayerMovement playerMovement;
    private Transform playerTransform;
    private Vector3 defaultScale;
    /// <summary>
    /// True while the blue ability is on; Shrink loops only while it is true, Bloat only while it
    /// is false.
    /// </summary>
    private bool sizeDecreased;
    private SpawnPoint[] spawnPoints;

    void Start()
    {
        playerMovement = FindObjectOfType<PlayerMovement>();
        playerTransform = playerMovement.transform;
        defaultScale = playerTransform.localScale;
        spawnPoints = FindObjectsOfType<SpawnPoint>();
    }

    public void TurnOnAbility(BallMode ballMode)
    {
        foreach (StatueController sc in statueControllers)
        {
            if (sc.mode == ballMode)
            {
                sc.enabled = true;
            }
        }
        switch (ballMode)
        {
            case BallMode.Red:
                IncreaseSpeed();
                break;
            case BallMode.Green:
                IncreaseVision();
                break;
            case BallMode.Blue:
                DecreaseSize();
                break;
        }
    }

    public void TurnOffAbility(BallMode ballMode)
    {
        foreach (StatueController sc in statueControllers)
        {
            if (sc.mode == ballMode)
            {
                sc.enabled = false;
            }
        }

        switch (ballMode)
        {
            case BallMode.Red:
                playerMovement.MoveSpeed -= SpeedMultiplier;
                break;

            case BallMode.Green:
                foreach (SpawnPoint sp in spawnPoints)
                {
                    sp.DeactivateVision();
                }
                break;

            case BallMode.Blue:
                // Cleared before Bloat starts so that a still-running Shrink exits and Bloat's
                // loop condition holds.
                sizeDecreased = false;
                StartCoroutine("Bloat");
                break;
        }
    }

    private void DecreaseSize()
    {
        sizeDecreased = true;
        StartCoroutine("Shrink");
    }

    private void IncreaseVision()
    {
        foreach (SpawnPoint sp in spawnPoints)
        {
            sp.ActivateVision();
        }
    }

    private void IncreaseSpeed()
    {
        playerMovement.MoveSpeed += SpeedMultiplier;
    }

    IEnumerator Shrink()
    {
        bool shrinked = false;
        // The target is half the cached default scale, e.g. a default of (1,1,1) gives
        // (0.5,0.5,0.5).
        Vector3 newScale = new Vector3(defaultScale.x / 2, defaultScale.y / 2, defaultScale.z / 2);
        while (!shrinked && sizeDecreased)
        {
            // Each step subtracts 0.005 times the lerp between default and target at ScaleTime;
            // with default 1, target 0.5 and ScaleTime 0.2 that lerp is 0.9, so x drops 0.0045 per
            // step.
            playerTransform.localScale -= Vector3.Lerp(defaultScale, newScale, ScaleTime) * 0.005f;
            yield return new WaitForSeconds(Time.deltaTime);
            // Only x is checked; once it is within 0.01 of the target, the scale snaps exactly to
            // it and the loop ends.
            if (Mathf.Abs(playerTransform.localScale.x - newScale.x) < 0.01f)
            {
                playerTransform.localScale = newScale;
                shrinked = true;
            }
        }
    }

    IEnumerator Bloat()
    {
        bool bloated = false;
        Vector3 currentScale = playerTransform.localScale;
        while (!bloated && !sizeDecreased)
        {
            playerTransform.localScale += Vector3.Lerp(currentScale, defaultScale, ScaleTime) * 0.005f;
            yield return new WaitForSeconds(Time.deltaTime);
            if (Mathf.Abs(playerTransform.localScale.x - defaultScale.x) < 0.01f)
            {
                playerTransform.localScale = defaultScale;
                bloated = true;
            }
        }
    }
}
