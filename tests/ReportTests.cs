/*
 * Checks how saved test reports are listed, synced with a local server and shown to admins.
 * Reports are written as encoded JSON lines to a per-user offline file. Once a token exists, sync
 * moves them to an online file and keeps the newest creation time in PlayerPrefs so that the next
 * request asks only for newer reports. The admin screens list users from the server and open each
 * user's reports and cards. A quiz sheet download through an HTTP proxy and the decoding in single
 * admin rows are also covered.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReportTests : SceneTest
{
    [Fact]
    public void HistoryListsNewestFirstAndOpensCard()
    {
        Start();
        TakeTest(0, "Hello", "Thanks", "Hello");
        Do("click backButton");
        Do("wait 0.3");
        TakeTest(1, "Hello", "Hello", "Hello");
        Do("click backButton");
        Do("wait 0.3");
        Do("click Reports");
        Do("wait 0.2");
        Assert.Equal(" اختبار ما بعد التدريب", Text("ReportType", 1));
        // The history is newest first: row 1 is the later post-test, where only the first of three
        // answers is right, giving 33%. Row 2 is the earlier 67% pre-test.
        Assert.Equal("33%", Text("ReportScore", 1));
        Assert.Equal("67%", Text("ReportScore", 2));
        var created = Decode(ReportLines("user1_report_offline.json")[0]).CreatedAt;
        // The row title is CreatedAt parsed as a long, turned into a DateTime and shown in local
        // time.
        Assert.Equal(TIMEUTILES.LongToDateTime(long.Parse(created)).ToLocalTime().ToString(), Text("ReportTitle", 2));

        Do("click ReportDetail 2");
        Do("wait 0.2");
        Assert.Equal("اختبار ما قبل التدريب", Text("Type"));
        Assert.EndsWith("%67", Text("Percentage"));
        Assert.EndsWith("مقبول", Text("Grade"));
        Assert.Equal("Sign: hello\nGreeting sign", Text("Question", 1));
        Assert.Equal("Sign: thanks", Text("Question", 2));
        Assert.Equal("Thanks", Text("SelectedAnswer", 2));
        Assert.Equal("CorrectSprite", Get<Image>("Correct", 1).overrideSprite.name);
        // Only correct answers get the sprite, so the wrong third answer leaves it null.
        Assert.Null(Get<Image>("Correct", 3).overrideSprite);

        Do("click backButton");
        Do("wait 0.3");
        Assert.NotNull(Host.Find("MainMenu"));
        Assert.Null(Host.Find("ReportCard"));
    }

    [Fact]
    public void SyncGetsTokenThenPostsAndKeepsServerReports()
    {
        StartServer();
        Start();
        TakeTest(0, "Hello", "Thanks", "Hello");
        var network = AppControllerNetwork.instance;
        Until(() => network.token != null);
        // A token alone does not upload the first report; it stays in the offline file.
        Assert.Single(ReportLines("user1_report_offline.json"));

        Do("click backButton");
        Do("wait 0.3");
        TakeTest(1, "Hello", "Hello", "Hello");
        // The second report triggers the sync, which deletes the offline file and writes both
        // reports online.
        Until(() => !File.Exists(Path.Combine(Data, "user1_report_offline.json")));
        Until(() => ReportLines("user1_report_online.json").Length == 2);
        var time = PlayerPrefs.GetString("user1_Reports_Last_Updated_At");
        // The kept time equals the CreatedAt of the newest online report.
        Assert.Equal(Decode(ReportLines("user1_report_online.json")[1]).CreatedAt, time);

        // The next sync sends the kept time, so only the new report comes back.
        Do("click backButton");
        Do("wait 0.3");
        TakeTest(0, "Hello", "Hello", "Hello");
        Until(() => PlayerPrefs.GetString("user1_Reports_Last_Updated_At") != time);
        Assert.Equal(3, ReportLines("user1_report_online.json").Length);
    }

    [Fact]
    public void RefusedSyncIsRetriedAfterThreeSeconds()
    {
        StartServer();
        Start();
        var network = AppControllerNetwork.instance;
        network.GetToken();
        Until(() => network.token != null);
        var token = network.token;
        // The server refuses this token, so the report saved next stays offline.
        network.token = "refused";
        TakeTest(0, "Hello", "Thanks", "Hello");
        Do("wait 0.5");
        network.token = token;
        // 0.5 s + 2 s is still under the three-second retry delay, so the report has not moved
        // yet.
        Do("wait 2");
        Assert.Single(ReportLines("user1_report_offline.json"));
        Until(() => ReportLines("user1_report_online.json").Length == 1);
        // ReportLines returns an empty array for a missing file, so this holds whether the offline
        // file was deleted or emptied.
        Assert.Empty(ReportLines("user1_report_offline.json"));
    }

    [Fact]
    public void AdminListsUsersAndTheirReports()
    {
        StartServer();
        Start();
        AppControllerNetwork.instance.GetToken();
        Until(() => AppControllerNetwork.instance.token != null);
        TakeTest(0, "Hello", "Thanks", "Hello");
        Until(() => ReportLines("user1_report_online.json").Length == 1);

        Do("click backButton");
        Do("click AdminReports");
        Until(() => Host.Find("Status") != null);
        // A non-admin login is answered with this status text instead of the user table.
        Assert.Equal("Must be an admin", Text("Status"));

        // The scene is rebuilt with an admin login against the same server and data folder.
        Start(admin: true);
        Do("click AdminReports");
        Func<bool> listed = () => Host.Find("AdminTable") != null && Host.Find("AdminTable").transform.childCount > 0;
        Until(listed);
        Assert.Equal("Trainee", Text("ReportTitle"));
        Assert.Equal("user1", Text("ReportNo"));
        // The third column holds the report's date here, so it must contain the current year.
        Assert.Contains(DateTime.Now.ToString("yyyy"), Text("ReportScore"));
        Assert.Null(Host.Find("MainMenu"));

        Do("click ReportDetail");
        // The first detail click lists that user's reports in the same row prefab; the second
        // opens the report card and closes the admin panel.
        Assert.Equal("اختبار ما قبل التدريب", Text("ReportNo"));
        Assert.Equal("67", Text("ReportScore"));
        Do("click ReportDetail");
        Do("wait 0.3");
        Assert.EndsWith(" 2/3", Text("TotalCorrect"));
        Assert.Null(Host.Find("AdminPanel"));
        Do("click backButton");
        Until(listed);
        Assert.Equal("Trainee", Text("ReportTitle"));
    }

    [Fact]
    public void QuizDownloadFetchesSheetThroughProxy()
    {
        // The local server serves CSV files from this folder, so the download can fetch this
        // sheet.
        File.WriteAllText(Path.Combine(Data, "signs-quiz.csv"), "question,answer\nSGY:Signs/hello,Hello\n");
        StartServer(Data);
        Start();
        var proxy = HttpClient.DefaultProxy;
        var output = Console.Out;
        var log = new StringWriter();
        try
        {
            // Routing the default HttpClient proxy to the local server lets the sheet request be
            // answered here, and capturing the console lets the test see the downloaded text.
            HttpClient.DefaultProxy = new WebProxy(ServerURL);
            Console.SetOut(log);
            Do("click Download Quiz");
            Until(() => log.ToString().Contains("SGY:Signs/hello,Hello"));
        }
        finally
        {
            // The proxy and console are process-wide, so they are restored even when the wait
            // fails, keeping later tests unaffected.
            Console.SetOut(output);
            HttpClient.DefaultProxy = proxy;
        }
    }

    [Fact]
    public void AdminRowsShowUsersAndDecodedReports()
    {
        Start();
        var row = Get<PlayFabUser>("UserRow");
        row.Setup(1, new PlayFabManager.WeaponUser { number = "7", name = "Ali", password = Convert.ToBase64String(Encoding.UTF8.GetBytes("secret")) });
        // The password is stored as Base64 of UTF-8 bytes, and the row shows it decoded.
        Assert.Equal(new[] { "7", "Ali", "secret" }, new[] { Text("ReportNo"), Text("ReportTitle"), Text("ReportScore") });
        row.Setup(1, new PlayFabManager.WeaponUser { number = "8", name = "Sara" });
        Assert.Equal("No Password", Text("ReportScore"));
        // Setup with type 2 takes a different user model, whose detail button fills the edit
        // fields.
        row.Setup(2, new Users.User { id = "u9", name = "Omar" });
        Do("click ReportDetail");
        Assert.Equal("u9", Get<InputField>("UserId").text);
        Assert.Equal("Omar", Get<InputField>("UserName").text);

        var item = UTILES.Clone((GameObject)Resources.Load("Item - PlayFabUserData")).GetComponent<PlayFabUserDataItem>();
        var report = new Report { QuizType = 1, Score = 80 };
        item.Setup(1, "1700000000", STRINGUTILES.Encode(LitJson.JsonMapper.ToJson(report)));
        Assert.Equal(" اختبار ما بعد التدريب", item.ReportNo.text);
        // 1700000000 seconds after the Unix epoch is 2023-11-14 22:13:20 UTC, shown in local time;
        // QuizType 1 gives the post-training label.
        Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc).ToLocalTime().ToString(), item.ReportTitle.text);
        Assert.Equal("80", item.ReportScore.text);
    }
}
