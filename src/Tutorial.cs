/*
 * Shows the Description text inset by fixed margins, with a centered button that returns to the
 * menu scene.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{

    public float MarginFromLR;
    public float MarginFromUD;

    public float BackButtonWidthSize;
    public float BackButtonTopMargin;

    public float BackButtonsWidthSize;
    public float BackButtonsHeightSize;

    public string Description;
    public Rect BackButton;

    void Start()
    {
        // Unlike the main menu, the top margin here is measured down from the top of the screen.
        BackButton = new Rect(Screen.width / 2 - BackButtonsWidthSize / 2, BackButtonTopMargin, BackButtonsWidthSize, BackButtonsHeightSize);
    }

    void OnGUI()
    {
        GUI.Label(new Rect(MarginFromLR, MarginFromUD, Screen.width - (2 * MarginFromLR), Screen.height - 2 * MarginFromUD), Description);
        if (GUI.Button(BackButton, "Back To main menu"))
        {
            Application.LoadLevel("menu");
        }
    }
}
