/*
 * Fills one row of a quiz-report list. A click resets PlayFabManager and then has ReportManager
 * open the stored report. One overload gets a date string and a Base64 string holding the report
 * as JSON, and builds the Report itself. The other overload gets a Report that is already built.
 * Both label the row by quiz type, show a local date-time and the score, and alternate the
 * background on odd rows.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;
using Newtonsoft.Json;
using Users;

public class PlayFabUserDataItem : MonoBehaviour
{
    public Text ReportNo;
    public Text ReportTitle;
    public Text ReportScore;
    public Button ReportDetail;
    public Image Background;
    public Sprite bgOrangeImage;
    string Date;
    string Data;
    Report r;
    // Use this for initialization
    void Start()
    {

    }


    public void Setup(int reportNo, string date, string data)
    {
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        Date = date;
        Data = data;
        // The data is Base64-decoded and then mapped by LitJson into a Report. Malformed input
        // throws here, after the background is set but before any text is filled.
        string decToken = PlayFabManager.Base64Decode(Data);
        r = LitJson.JsonMapper.ToObject<Report>(decToken);
        // Here the date comes from the separate date string parsed as an int, while the other
        // overload converts the report's CreatedAt to a long.
        string title = TIMEUTILES.IntToDateTime(int.Parse(Date)).ToLocalTime().ToString();
        string score = r.Score.ToString();
        // Only PreTraining gets the first label; any other QuizType value gets the post-training
        // label.
        ReportNo.text = r.QuizType == (int)GameQuestionType.PreTraining ? "اختبار ما قبل التدريب" : " اختبار ما بعد التدريب";
        ReportTitle.text = title;
        ReportScore.text = score;

        ReportDetail.onClick.AddListener(() =>
        {
            OnReportDetail();
        });
    }

    public void Setup(int reportNo, Report userReport)
    {
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        r = userReport;
        ReportNo.text = r.QuizType == (int)GameQuestionType.PreTraining ? "اختبار ما قبل التدريب" : " اختبار ما بعد التدريب";
        ReportTitle.text = TIMEUTILES.LongToDateTime(System.Convert.ToInt64(r.CreatedAt)).ToLocalTime().ToString();
        ReportScore.text = r.Score.ToString();

        ReportDetail.onClick.AddListener(() =>
        {
            OnReportDetail();
        });
    }

    void OnReportDetail()
    {
        // PlayFabManager is reset before ReportManager loads the report, so the load happens after
        // that reset.
        PlayFabManager.instance.Reset();
        ReportManager.Instance.LoadReport(r);
    }
}
