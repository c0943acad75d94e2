/*
 * One row of the report list: shows the quiz type, creation time and percent correct for one
 * report, and opens its detail view through ReportManager.LoadReport when clicked. CreatedAt is
 * parsed with Convert.ToInt64 and shown in local time, so a non-numeric value throws.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ReportOverviewItem : MonoBehaviour
{
    public Text ReportNo;
    public Text ReportType;
    public Text ReportTitle;
    public Text ReportScore;
    public Button ReportDetail;
    public Image Background;
    public Sprite bgOrangeImage;

    Report report;

    void Start()
    {
    }

    public void Setup(int reportNo, Report r)
    {
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        report = r;
        ReportNo.text = string.Empty ;
        // Live builds show a generic label instead of the pre or post training name.
        if (AppController.liveBuild)
        {
            ReportType.text = "اختبار";
        }
        else
        {
            ReportType.text = report.QuizType == (int)GameQuestionType.PreTraining ? "اختبار ما قبل التدريب" : " اختبار ما بعد التدريب";
        }
        //convert string to time
        ReportTitle.text = TIMEUTILES.LongToDateTime(Convert.ToInt64(report.CreatedAt)).ToLocalTime().ToString();
        // Divides by the answer count with a floor of 1, e.g. 3 correct of 4 gives 75%, and a
        // report with no answers shows 0%.
        ReportScore.text = Mathf.Round((((float)report.CorrectAnsCount / Mathf.Max(1, report.Answers.Count)
)) * 100) + "%";
        // The listener is added without removing earlier ones; ReportGUI creates and sets up each
        // row once.
        ReportDetail.onClick.AddListener(() =>
        {
            OnReportDetail();
        });

    }

    void OnReportDetail()
    {
        ReportManager.Instance.LoadReport(report);
    }
}
