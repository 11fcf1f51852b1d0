/*
 * Main-menu buttons. Start computes four rectangles centered horizontally from the inspector
 * sizes, and OnGUI draws them and loads a scene or quits when one is clicked.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

    public float StartButtonLeftMargin;
    /// <summary>
    /// Top margins are measured up from the bottom edge: y is Screen.height minus the margin, so a
    /// 600-high screen and a margin of 200 put the button's top at 400.
    /// </summary>
    public float StartButtonTopMargin;

    public float StartButtonsWidthSize;
    public float StartButtonsHeightSize;
    
    public float QuitButtonLeftMargin;
    public float QuitButtonTopMargin;

    public float QuitButtonsWidthSize;
    public float QuitButtonsHeightSize;

    public float CreditButtonLeftMargin;
    public float CreditButtonTopMargin;

    public float CreditButtonsWidthSize;
    public float CreditButtonsHeightSize;

    public float TutorialButtonLeftMargin;
    public float TutorialButtonTopMargin;

    public float TutorialButtonsWidthSize;
    public float TutorialButtonsHeightSize;

    public Rect StartButton;
    public Rect CreditButton;
    public Rect QuitButton;
    public Rect TutorialButton;

    /// <summary>
    /// The rectangles are fixed at Start, so a later change of screen size is not reflected.
    /// </summary>
    void Start()
    {
        // x centers the button: on an 800-wide screen a 200-wide button starts at 300.
        StartButton = new Rect(Screen.width / 2 - StartButtonsWidthSize / 2, Screen.height - StartButtonTopMargin, StartButtonsWidthSize, StartButtonsHeightSize);
        CreditButton = new Rect(Screen.width / 2 - CreditButtonsWidthSize / 2, Screen.height - CreditButtonTopMargin, CreditButtonsWidthSize, CreditButtonsHeightSize);
        QuitButton = new Rect(Screen.width / 2 - QuitButtonsWidthSize / 2, Screen.height - QuitButtonTopMargin, QuitButtonsWidthSize, QuitButtonsHeightSize);
        TutorialButton = new Rect(Screen.width / 2 - TutorialButtonsWidthSize / 2, Screen.height - TutorialButtonTopMargin, TutorialButtonsWidthSize, TutorialButtonsHeightSize);
    }

    void OnGUI()
    {
        if (GUI.Button(StartButton, "Start Game"))
        {
            Application.LoadLevel("MainLevel");
        }

        if (GUI.Button(TutorialButton, "How To Play"))
        {
            Application.LoadLevel("Tutorial");
        }

        // Loads EndLevel, the same scene the game loads when a spawn chance runs out.
        if (GUI.Button(CreditButton, "Credit"))
        {
            Application.LoadLevel("EndLevel");
        }

        if (GUI.Button(QuitButton, "Quit Game"))
        {
            Application.Quit();
        }
    }
}
