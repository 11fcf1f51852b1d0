/*
 * Holds a spawn weight for each color and picks the ball prefab to spawn by weighted random
 * choice. SetChance rebalances the weights after each catch, toggles abilities when a weight
 * crosses 50, updates the color bar and tints renderers. When any other weight reaches 0, it
 * schedules the move to the end scene with the score. Both SetChance and
 * GetGameObjectToInstantiate sort Chances in place by descending weight, so list order changes
 * during play.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class ChanceData
{
    public GameObject ball;
    public BallMode mode;
    public float chance;

    public Color GetColor() {
        switch (mode) { 
            case BallMode.Green:
                return Color.green;

            case BallMode.Red:
                return Color.red;

            case BallMode.Blue:
                return Color.blue;
        }
        return Color.black;
    }
}

public class SpawnChanceManager : MonoBehaviour {

    public CreditsScoreDisplay finalScoreDisplayPrefab;
    public Renderer[] colorChangers;

    public List<ChanceData> Chances;

    /// <summary>
    /// Sum of all weights, recomputed on each read and used to scale the random pick.
    /// </summary>
    private float Total{
        get { 
            float sum = 0f;
            for (int i = 0; i < Chances.Count; i++) {
                sum += Chances[i].chance;
            }
            return sum;
        }
    }

    private SetColorBarProperties colorBar {
        get {
            return FindObjectOfType<SetColorBarProperties>();
        }
    }

    private AbilityManager abilityManager {
        get {
            return (FindObjectOfType(typeof(AbilityManager)) as AbilityManager);
        }
    }

    private int GetValidItemsCount() {
        int totalValidItems = 0;
        foreach (ChanceData item in Chances) {
            if (item.chance > 0) {
                totalValidItems ++;
            }
        }
        return totalValidItems;
    }

    private float GetColorValue(BallMode m)
    {
        foreach (ChanceData item in Chances)
        {
            if (item.mode == m)
            {
                // Weights run from 0 to 100, so dividing gives a 0–1 channel value for the color
                // bar.
                return item.chance / 100;
            }
        }
        return 0;
    }

    public void SetChance(BallMode mode)
    {
        float requestedChance = 5f;
        for (int i = 0; i < Chances.Count; i++)
        {
            float prevValue = Chances[i].chance;   
            if (Chances[i].mode != mode)
            {
                // The 5 is split among the items with a positive weight, minus one: with three
                // positive items, each other color loses 2.5. The count is re-read on every pass,
                // so it reflects items already changed earlier in this loop.
                Chances[i].chance -= requestedChance / (GetValidItemsCount() - 1);
                // IsInvoking stops a second weight that hits 0 from scheduling GoToCredit again.
                if (Chances[i].chance <= 0 && !IsInvoking("GoToCredit")) {
                    Invoke("GoToCredit", 0.5f);
                }
            }
            else if (Chances[i].chance < 100)
            {
                Chances[i].chance += requestedChance;
            }

            Chances[i].chance = Mathf.Clamp(Chances[i].chance, 0, 100);

            // Crossing 50 in either direction toggles that color's ability once, judged against
            // the value from before this call's change.
            if (prevValue < 50 && Chances[i].chance >= 50)
            {
                //activate Ability
                abilityManager.TurnOnAbility(Chances[i].mode);
            }
            else if (prevValue >= 50 && Chances[i].chance < 50)
            {
                //deactive abilty
                abilityManager.TurnOffAbility(Chances[i].mode);
            }
        }

        Chances.Sort(delegate(ChanceData a, ChanceData b) {
            return b.chance.CompareTo(a.chance);
        });
        float chanceMaxValue = FindMaxChance().chance;


        colorBar.SetColorBar(Color.blue, Color.green, Color.red, new Color(GetColorValue(BallMode.Blue), GetColorValue(BallMode.Green), GetColorValue(BallMode.Red), 1));

        // Each channel is that color's weight divided by the largest, so red 60, green 30 and blue
        // 10 give (1, 0.5, 0.17).
        Color ChangedColor = CreateColorBasedOnChances(chanceMaxValue);

        foreach (Renderer rend in colorChangers)
        {
            StartCoroutine(ChangeColor(rend.material, ChangedColor));
        }
    }

    private void GoToCredit()
    {
        CreditsScoreDisplay finalScoreDisplay = Instantiate(finalScoreDisplayPrefab) as CreditsScoreDisplay;
        // Play time is set before score because the score setter builds the display text from
        // both.
        finalScoreDisplay.playTime = Time.timeSinceLevelLoad;
        finalScoreDisplay.score = FindObjectOfType<ScoreManager>().Score;
        Application.LoadLevel("EndLevel");
    }

    IEnumerator ChangeColor(Material m, Color c)
    {
        Color initColor = m.color;
        float weight = 0;
        while (weight < 1)
        {
            weight += Time.deltaTime;
            m.color = Color.Lerp(initColor, c, weight);
            yield return null;
        }
    }

    private Color CreateColorBasedOnChances(float maxValue)
    {
        Color founded = Color.white;
        foreach (ChanceData item in Chances)
        {
            switch (item.mode)
            {
                case BallMode.Red:
                    founded.r = item.chance / maxValue;
                    break;
                case BallMode.Green:
                    founded.g = item.chance / maxValue;
                    break;
                case BallMode.Blue:
                    founded.b = item.chance / maxValue;
                    break;
                default:
                    break;
            }
        }
        return founded;
    }

    private ChanceData FindMaxChance()
    {
        // Requires at least one entry; an empty list throws here.
        ChanceData temp = Chances[0];
        for (int i = 1; i < Chances.Count; i++)
        {
            if (Chances[i].chance > temp.chance)
            {
                temp = Chances[i];
            }
        }
        return temp;
    }

    private float FindPrevValue(BallMode mode)
    {
        foreach (ChanceData chance in Chances)
        {
            if (chance.mode == mode)
            {
                return chance.chance;
            }
        }
        return -1;
    }

    public GameObject GetGameObjectToInstantiate()
    {
        Chances.Sort(delegate(ChanceData a, ChanceData b)
        {
            return b.chance.CompareTo(a.chance);
        });
        // Weighted pick: with weights 50, 30 and 20 and a random value of 0.7, value 70 skips the
        // 50 (leaving 20), and 20 < 30 picks the second.
        float value = UnityEngine.Random.value * Total;

        for (int i = 0; i < Chances.Count; i++)
        {
            if (value < Chances[i].chance)
            {
                return Chances[i].ball;
            }
            else
            {
                value -= Chances[i].chance;
            }
        }
        // Reached only if value never falls below a weight, e.g. when the random value is at the
        // top of its range; it falls back to the last, smallest entry.
        return Chances[Chances.Count - 1].ball;
    }
}
