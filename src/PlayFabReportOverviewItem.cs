/*
 * Fills one row of a user-report list. It shows the user's name, their ID and their last-active
 * time, and gives odd rows an orange background. A click hands the stored report to PlayFabManager
 * to load that player's report.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;
using Newtonsoft.Json;
using Users;

public class PlayFabReportOverviewItem : MonoBehaviour
{
    public Text ReportNo;
    public Text ReportTitle;
    public Text ReportScore;
    public Button ReportDetail;
    public Image Background;
    public Sprite bgOrangeImage;
    PlayFabManager.WeaponUser user;
    UserReport userReport;
    // Use this for initialization
    void Start()
    {

    }


    public void Setup(int reportNo,UserReport r)
    {
        // Odd row numbers (1, 3, 5, …) get the orange sprite and even rows keep the prefab's
        // background, so the rows alternate.
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        userReport = r;
        ReportTitle.text = r.userName;
        ReportNo.text = r.userID;
        // lastActiveTime is a string parsed as a 64-bit number before TIMEUTILES converts it. A
        // non-numeric or empty value makes Int64.Parse throw here.
        ReportScore.text = TIMEUTILES.LongToDateTime(System.Int64.Parse(r.lastActiveTime)).ToLocalTime().ToString();

        ReportDetail.onClick.AddListener(() =>
        {
            OnReportDetail();
        });
    }

    void OnReportDetail()
    {
        PlayFabManager.instance.LoadReportForPlayer(userReport);
    }
}
