/*
 * Shows the report screen in two modes that share one table: a list of all stored reports and the
 * per-question detail of a single report. Both clear Table, fill it with prefab rows loaded from
 * Resources by name and size it at itemHeight per row. They then hide the table and reshow it 0.1
 * s later at anchored position zero through ResetTablePosition. backButton is rewired on each
 * load, leading to the main menu or, for administrators viewing a detail, to the server report
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class ReportGUI : MonoBehaviour
{
    public GameObject ReportCard;
    public Transform Table;
    public Text Type,TotalCorrect,Score,Percentage,Grade,Label1,Label2,Label3;
    public int itemHeight = 100;
    public Button backButton;

    /// <summary>
    /// Prefab names passed to Resources.Load; they must match assets in a Resources folder.
    /// </summary>
    string ReportItemPrefab = "Item - Report";
    string ReportOverviewItemPrefab = "Item - ReportOverview";

	void Start () 
    {
        ReportCard.gameObject.SetActive(false);
	}
    /// <summary>
    /// Also clears ReportManager.lastReport, so LoadLastReport afterwards passes null on to
    /// LoadReportGui.
    /// </summary>
    public void OnReset()
    {
        ReportManager.Instance.lastReport = null;
        backButton.onClick.RemoveAllListeners();
        UTILES.SetFadeEnable(ReportCard.gameObject, false);
        UTILES.ClearChildren(Table);
    }

    /// <summary>
    /// SendMessage with RequireReceiver makes Unity log an error when nothing on the AppController
    /// object has the named method.
    /// </summary>
    void ShowMainMenu()
    {
        if (AppController.instance != null) AppController.instance.gameObject.SendMessage("OnMenu", SendMessageOptions.RequireReceiver);
    }

    void ShowAdminMenu()
    {
        if(AppController.instance != null) AppController.instance.gameObject.SendMessage("OnPlayFabReportBack", SendMessageOptions.RequireReceiver);
    }

    void ShowPlayfabReports()
    {
        if (AppController.instance != null) AppController.instance.gameObject.SendMessage("ShowPlayfabReports", SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// Goes through ReportManager so both report files are read again before the list is rebuilt.
    /// </summary>
    void ShowReportOverview()
    {
        if (ReportManager.Instance != null)
            ReportManager.Instance.LoadReportsOverview();
    }

    #region Report overview
    public void LoadReportsOverview(List<Report> reports)
    {
        backButton.onClick.RemoveAllListeners();
        backButton.onClick.AddListener(() => { ShowMainMenu(); });
        Label1.gameObject.SetActive(false);
        Label2.gameObject.SetActive(false);
        Label3.gameObject.SetActive(false);
        Type.text = string.Empty;
        TotalCorrect.text = string.Empty;
        Score.text = string.Empty;
        Percentage.text = string.Empty;
        Grade.text = string.Empty;
        // CreatedAt is a string, so this orders by text; that matches time order only while every
        // timestamp has the same number of digits.
        reports = reports.OrderByDescending(x => x.CreatedAt).ToList();
        UTILES.ClearChildren(Table);
        ReportCard.gameObject.SetActive(true);
        
        var itemPrefab = (GameObject)Resources.Load(ReportOverviewItemPrefab);

        for (int i = 0; i < reports.Count; i++)
        {
            var item = Instantiate(itemPrefab);
            item.transform.parent = Table;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            // Rows are numbered from 1; odd numbers get the orange background in
            // ReportOverviewItem.
            item.GetComponent<ReportOverviewItem>().Setup(i + 1, reports[i]);
        }
        // The table height is itemHeight times the row count, e.g. 12 rows at 100 gives 1200.
        UTILES.GetRect(Table).sizeDelta = new Vector2(UTILES.GetRect(Table).sizeDelta.x, itemHeight * Table.childCount);

        //--------------------------fix Scroll bar -------------------------
        Table.gameObject.SetActive(false);
        // The table was just hidden; ResetTablePosition shows it again after 0.1 s and moves it
        // back to the top.
        Invoke("ResetTablePosition", 0.1f);
        //-------------------------------------------------------------------
    }

    void ResetTablePosition()
    {
        UTILES.SetFadeEnable(Table.gameObject, true);
        UTILES.GetRect(Table).anchoredPosition = Vector2.zero;
    }
    #endregion
    #region Report in detail
    public void LoadReportGui(Report report)
    {
        backButton.onClick.RemoveAllListeners();
        // Administrators return to the server report list, everyone else to the main menu.
        if (AppController.currentUser.IsAdministrator)
        {
            backButton.onClick.AddListener(() => { ShowPlayfabReports(); });
        }
        else {
            backButton.onClick.AddListener(() => { ShowMainMenu(); });
        }
        Label1.gameObject.SetActive(true);
        Label2.gameObject.SetActive(true);
        Label3.gameObject.SetActive(true);
        // Any QuizType other than PreTraining is labelled as the post-training test.
        Type.text = report.QuizType == (int)GameQuestionType.PreTraining ? "اختبار ما قبل التدريب" : " اختبار ما بعد التدريب";
        // The text shows the correct count out of the answer count.
        TotalCorrect.text = "عدد الإجابات : " + report.CorrectAnsCount + "/" + report.Answers.Count; // either we can show Report.q.Count
        Score.text = "مجموع النقاط : " + report.Score.ToString();
        // With no answers the count counts as 1, so the percentage reads 0 and not NaN.
        Percentage.text = "نسبة مئوية : %" + Mathf.Round(((float)report.CorrectAnsCount / Mathf.Max(1, report.Answers.Count)) * 100);
        // The grade uses the same percentage rounded to an int: 7 correct of 9 gives 77.78,
        // rounded to 78, which falls in the 71 to 80 band.
        Grade.text = "النتيجة : " + ReportManager.Instance.GetGrade(Mathf.RoundToInt(((float)report.CorrectAnsCount / Mathf.Max(1, report.Answers.Count)) * 100));
        UTILES.ClearChildren(Table);
        ReportCard.gameObject.SetActive(true);

        var itemPrefab = (GameObject)Resources.Load(ReportItemPrefab);

        for (int i = 0; i < report.Answers.Count; i++)
        {
            // Rows get the prefab name plus their index, so each name is distinct.
            var item =UTILES.Clone(itemPrefab);
            item.name = itemPrefab.name + i;
            item.transform.parent = Table;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(1, 1, 1);
            // ReportItem resolves each answer's questionId against report.questions.
            item.GetComponent<ReportItem>().Setup(i + 1, report.Answers[i], report);
        }
        UTILES.GetRect(Table).sizeDelta = new Vector2(UTILES.GetRect(Table).sizeDelta.x, itemHeight * Table.childCount);

        //--------------------------fix Scroll bar -------------------------
        Table.gameObject.SetActive(false);
        Invoke("ResetTablePosition",0.1f);
        //-------------------------------------------------------------------
    }
    #endregion
}
