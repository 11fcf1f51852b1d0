/*
 * Draws a centered credits list in a 200-wide area, with a button that returns to the menu scene.
 */
using UnityEngine;

class Credits: MonoBehaviour
{
    private void DrawName(string name)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(name);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    void OnGUI()
    {
        // The area's left edge sits half its 200 width left of screen center.
        GUILayout.BeginArea(new Rect(Screen.width / 2 - 100, Screen.height / 10, 200, 500));
        GUILayout.BeginVertical();
        DrawName("Programming and Design");
        DrawName("Dana Holt");
        DrawName("Robin Vale");
        DrawName("Casey Marlow");
        DrawName("Jordan Pike");
        DrawName("Modeling");
        DrawName("Sam Ellery");
 
        if (GUILayout.Button("Back To main Menu"))
        {
            // The score display survives scene loads, so it is destroyed here; otherwise it would
            // carry into the menu.
            CreditsScoreDisplay finalScoreDisplay = FindObjectOfType<CreditsScoreDisplay>();
            if (finalScoreDisplay)
            {
                Destroy(finalScoreDisplay.gameObject);
            }
            Application.LoadLevel("menu");
        }
        
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
