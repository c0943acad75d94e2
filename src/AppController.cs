/*
 * Holds the app's entry state: on Awake it publishes itself as instance and copies signedInUser
 * into the static currentUser, and on Start it sets the report file paths and shows the main menu.
 * The public actions hide the menu and hand over to the quiz, the reports or the guidelines. The
 * private handlers OnMenu, OnTestDone, OnGuidesBack and ShowPlayfabReports are reached by
 * SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppController : MonoBehaviour
{
    public static AppController instance;

    public static Users.User currentUser;

    public static bool liveBuild = false;

    public Users.User signedInUser;

    public GameObject mainMenu;
    public GameObject guidelines;
    public GameObject userPanel;
    public InputField userId, userName;

    void Awake()
    {
        instance = this;
        // The copy happens once, so signedInUser must be set before Awake; later changes do not
        // reach currentUser.
        currentUser = signedInUser;
    }

    void Start()
    {
        ReportManager.Instance.SetFilePaths();
        mainMenu.SetActive(true);
    }

    public void StartTest(int gameQuestionType)
    {
        mainMenu.SetActive(false);
        // 0 means PreTraining and 1 PostTraining; other ints are cast without a check.
        QuizManagerGUI.Instance.LoadQuiz((GameQuestionType)gameQuestionType);
    }

    public void ShowReports()
    {
        mainMenu.SetActive(false);
        ReportManager.Instance.LoadReportsOverview();
    }

    public void ShowGuidelines()
    {
        mainMenu.SetActive(false);
        guidelines.SetActive(true);
    }

    void OnMenu()
    {
        ReportManager.Gui.OnReset();
        QuizManagerGUI.Instance.OnReset();
        PlayFabManager.instance.Reset();
        userPanel.SetActive(false);
        mainMenu.SetActive(true);
    }

    void OnTestDone()
    {
        // The timer is stopped before the quiz resets and the last report is shown.
        TimerHUD.Instance.StopTimer();
        QuizManagerGUI.Instance.OnReset();
        ReportManager.Instance.LoadLastReport();
    }

    void OnGuidesBack()
    {
        guidelines.SetActive(false);
        mainMenu.SetActive(true);
    }

    void ShowPlayfabReports()
    {
        ReportManager.Gui.OnReset();
        PlayFabManager.instance.ShowPlayfabReports();
    }

    public void OnUserEdit(Users.User user)
    {
        userId.text = user.id;
        userName.text = user.name;
        userPanel.SetActive(true);
    }
}
