/*
 * Scores, stores and syncs quiz reports. SubmitReport flags the quiz type as taken in PlayerPrefs,
 * scores the answers, appends the report as one encoded JSON line to the user's offline file and
 * starts a sync. A sync uploads everything in the offline file; on success the file is deleted and
 * any reports in the reply are appended to the online file, with the reply time kept for the next
 * request. The paths stay unset until SetFilePaths runs for the current user, and administrators
 * can fetch all users' reports through GetUserReport.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;
using System;
using System.Linq;
using System.Collections;
using System.IO.Compression;

/// <summary>
/// questionId is a position in Report.questions, optionIndex holds zero or one option index, and
/// correct is set by Evaluate.
/// </summary>
public class ReportAnswer
{
    public int questionId;
    public int[] optionIndex;
    public bool correct;
    public int partsCount;
    public int rights;
    public int wrongs;

}

public class Report
{
    public int ID;
    public List<Question> questions= new List<Question>();
    public string Name;
    public int Score;
    public int QuizType;
    public List<ReportAnswer> Answers = new List<ReportAnswer>();
    public string CreatedAt;
    public string LastUpdatedAt;
    public int version = 0;

    /// <summary>
    /// Counts answers with correct set, so it is meaningful only after Evaluate has run or for a
    /// report loaded with those flags.
    /// </summary>
    public int CorrectAnsCount
    {
        get
        {
            return Answers.FindAll(x => x.correct == true).Count;
        }
    }
}

public class SyncReportReply
{
    public List<Report> Reports;
    public string Time;
    public string Error;
}

/// <summary>
/// Shape of the admin list reply: each Answers entry wraps one stored Report in data.
/// </summary>
public class UserReport
{

    public string userID;
    public string userName;
    public List<Answers> answers;
    public string lastActiveTime;
}

public class Answers
{

    public int id;
    public int version;
    public Report data;
    public string time;

}

public class UserReportReply
{
    public List<UserReport> result;
    public string Error;
}

public class ReportManager : MonoBehaviour
{

    string fileNameOffline = "report_offline.json";
    string fileName = "report_online.json";
    public string pathOnline;
    public string pathOffline;

    static ReportManager instance;
    public static ReportManager Instance { get { return instance; } }

    public Report lastReport;

    public ReportManager()
    {
        // Set in the constructor rather than in Awake, so it is assigned as soon as Unity creates
        // the component.
        instance = this;
    }

    void Awake()
    {
        Gui = GetComponent<ReportGUI>();
    }

    /// <summary>
    /// Static, and filled in Awake from the ReportGUI on the same GameObject.
    /// </summary>
    public static ReportGUI Gui;

    public bool ReportsAvailable()
    {        
        return File.Exists(pathOnline) || File.Exists(pathOffline);
    }

    public void SetFilePaths()
    {
        // Each user gets their own files, e.g. user id 42 gives "42_report_online.json" under
        // persistentDataPath.
        pathOnline = Path.Combine(Application.persistentDataPath, AppController.currentUser.id + "_" + fileName);
        pathOffline = Path.Combine(Application.persistentDataPath, AppController.currentUser.id + "_" + fileNameOffline);
    }

    #region show reports
    public void LoadReportsOverview()
    {
        // Offline reports come first and online ones after; ReportGUI re-sorts them newest first.
        var offlineReports = LoadFromFile(pathOffline);
        offlineReports.AddRange(LoadFromFile(pathOnline));
        Gui.LoadReportsOverview(offlineReports);
    }

    public void LoadLastReport()
    {
        LoadReport(lastReport);
    }

    public void LoadReport(Report report)
    {
        Gui.LoadReportGui(report);
    }
    #endregion

    public void SubmitReport(Report report)
    {
        // The key is the user id plus the quiz type number, set to 1 before the report is scored.
        PlayerPrefs.SetInt(AppController.currentUser.id + "_" + report.QuizType, 1);
        report = Evaluate(report);
        // CreatedAt is set to the current UTC time, converted to a long by TIMEUTILES, before
        // saving.
        SaveToFile(pathOffline, report, TIMEUTILES.DateTimeToLong(DateTime.UtcNow).ToString());
        lastReport = report;
        // DontRequireReceiver lets this pass silently when nothing handles OnTestDone.
        AppController.instance.SendMessage("OnTestDone", SendMessageOptions.DontRequireReceiver);
        SyncReport();
    }

    /// <summary>
    /// An answer is correct only when its first selected option equals the question's
    /// correctAnswer; no selection counts as wrong. Score scales the correct count against
    /// UserGameData.Instance.questions.Count, not against the number of answers, so it can differ
    /// from the percentage ReportGUI shows.
    /// </summary>
    Report Evaluate(Report report)
    {
        int ansCount = 0;
        foreach (var ra in report.Answers)
        {
            var question = report.questions[ra.questionId];
            int correctOption = question.correctAnswer;
            if (ra.optionIndex != null && ra.optionIndex.Length > 0)
            {
                ra.correct = correctOption == ra.optionIndex[0];
            }
            else 
            {
                ra.correct = false;
            }
            
            if (ra.correct)
            {
                ansCount++;
            }
        }
        report.Score = MATHUTILES.ScaleNumberTo(ansCount, UserGameData.Instance.questions.Count, 100);
        return report;
    }

    /// <summary>
    /// Maps a 0 to 100 percentage to a grade band, e.g. 85 falls in 81 to 90; anything matching no
    /// band, such as 40 or a value above 100, gets the last grade.
    /// </summary>
    public string GetGrade(int score)
    {
        if (MATHUTILES.IsWithin(score, 91, 100))
        {
            return "ممتاز";
        }
        else if (MATHUTILES.IsWithin(score, 81, 90))
        {
            return "جيد جداً";
        }
        else if (MATHUTILES.IsWithin(score, 71, 80))
        {
            return "جيد";
        }
        else if (MATHUTILES.IsWithin(score, 61, 70))
        {
            return "مقبول";
        }
        else if (MATHUTILES.IsWithin(score, 51, 60))
        {
            return "ضعيف";
        }
        else
        {
            return "راسب";
        }
    }

    #region file read write
    void SaveToFile(string path, Report report, string time)
    {
        try
        {
            // An empty time keeps the CreatedAt the report already has.
            if (!string.IsNullOrEmpty(time))
            {
                report.CreatedAt = time;
            }
            // LoadFromFile reads one report per line, so each encoded report must stay on a single
            // line.
            var json = STRINGUTILES.Encode(JsonMapper.ToJson(report));

            if (!File.Exists(path))
            {
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs))
                    sw.WriteLine(json);
                
            }
            else
            {
                using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs))
                    sw.WriteLine(json);
            }
        }

        catch (Exception e)
        {
            // Failures are only logged, so the report is not written and the caller carries on.
            Debug.LogException(e);
        }


    }

    List<Report> LoadFromFile(string path)
    {
        // A missing file gives an empty list; an error partway through keeps the reports read
        // before it.
        List<Report> reports = new List<Report>();
        try
        {
            if (File.Exists(path))
            {

                using (StreamReader file = new StreamReader(path))
                {
                    while (file.Peek() >= 0)
                    {
                        var json = STRINGUTILES.Decode(file.ReadLine());
                        var report = JsonMapper.ToObject<Report>(json);
                        reports.Add(report);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return reports;
    }
    #endregion

    #region sync report
    public void SyncReport()
    {
        // The offline file is read when the sync starts, so only reports saved by then are sent.
        StartCoroutine(DoSyncReport(pathOffline, LoadFromFile(pathOffline)));
    }

    IEnumerator DoSyncReport(string path, List<Report> reports)
    {
        // Without a token a new one is requested and this run ends with no retry; the offline file
        // stays for a later sync.
        if (string.IsNullOrEmpty(AppControllerNetwork.instance.token))
        {
            AppControllerNetwork.instance.GetToken();
            yield break;
        }

        WWWForm form = new WWWForm();

        // "0" is sent unless an online file already exists, in which case the time stored from the
        // last successful reply is sent.
        string time = "0"; // need to update it according to saved time from PC
        if (File.Exists(pathOnline))
        {
            time = PlayerPrefs.GetString(AppController.currentUser.id + "_Reports_Last_Updated_At", "0");
        }
        // All offline reports go as one JSON array in a single field; an empty offline file sends
        // an empty array.
        string jsonReport = JsonMapper.ToJson(reports);
        form.AddField("data", jsonReport);
        form.AddField("app", "SignLanguage");
        form.AddField("courseID", AppControllerNetwork.instance.coursesID);
        form.AddField("token", AppControllerNetwork.instance.token);
        form.AddField("time", time);

        WWW www = new WWW(AppControllerNetwork.instance.serverURL + "sync_answers.jsp", form);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            var reply = JsonMapper.ToObject<SyncReportReply>(www.text);
            if (string.IsNullOrEmpty(reply.Error))
            {
                if (File.Exists(pathOffline))
                {
                    // The offline file is deleted after any reply without an error, even one
                    // carrying no reports.
                    File.Delete(pathOffline);
                }
                if (reply.Reports != null)
                {
                    foreach (var report in reply.Reports)
                    {
                        // Server reports are appended with LastUpdatedAt as their CreatedAt;
                        // earlier lines are never replaced, so the online file only grows.
                        SaveToFile(pathOnline, report, report.LastUpdatedAt);
                    }

                    // The reply time is stored only when the reply contained a report list.
                    PlayerPrefs.SetString(AppController.currentUser.id + "_Reports_Last_Updated_At", reply.Time);
                    Debug.Log("Reports updated");
                }


            }
            else
            {
                Debug.LogError(reply.Error);
                // On a server error the sync restarts after 3 s and re-reads the offline file;
                // retries go on for as long as errors continue.
                yield return new WaitForSeconds(3f);
                SyncReport();
            }
        }
        else
        {
            Debug.LogError(www.error);
            // A network error takes the same retry path every 3 s.
            yield return new WaitForSeconds(3f);
            SyncReport();
        }

    }

    #endregion

    #region admin func
    
    public void GetUserReport(int period, Action<UserReportReply> onDone)
    {
        StartCoroutine(_GetUserReport(period, onDone));
    }

    IEnumerator _GetUserReport(int period, Action<UserReportReply> onDone)
    {

        // Non-administrators get an error reply at once without any request being made.
        if (!AppController.currentUser.IsAdministrator)
        {
            Debug.LogError("Must be an admin");
            if(onDone!=null)
                onDone(new UserReportReply { result = null, Error = "Must be an admin"});
            yield break;
        }

        UserReportReply result = null;
        WWWForm form = new WWWForm();
        form.AddField("period", period);
        form.AddField("app", "SignLanguage");
        form.AddField("token", AppControllerNetwork.instance.token);

        WWW www = new WWW(AppControllerNetwork.instance.serverURL + "list_report.jsp", form);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("GetUserReport Reply : " + www.text);
            var reply = JsonMapper.ToObject<UserReportReply>(www.text);
            // A reply carrying an Error is still passed to onDone as it is, so callers must check
            // Error themselves.
            result = reply;
            if (string.IsNullOrEmpty(reply.Error))
            {

            }
            else
            {
                Debug.LogError(reply.Error);
            }
        }
        else
        {
            Debug.LogError(www.error);
            // On a network error the callback gets a reply with null result and the error text.
            result = new UserReportReply { result = null, Error = www.error };
        }
        if (onDone != null)
        {
            onDone(result);
        }
    }
    #endregion

}
