/*
 * Shows the admin reports: ShowPlayfabReports asks ReportManager for user reports covering period
 * (30), shows any error in red through the quiz GUI, and otherwise clears the table, hides the
 * main menu, opens the panel and adds one numbered overview row per result. LoadReportForPlayer
 * replaces the rows with one data row per answer. Rows are clones of prefabs loaded from Resources
 * by name and parented to the table.
 */
using UnityEngine;
using System;
using System.Text;

public class PlayFabManager : MonoBehaviour
{
    [Serializable]
    public class WeaponUser
    {
        public string number;
        public string name;
        public string password;
    }

    public static PlayFabManager instance;

    public GameObject panel;
    public Transform table;
    public int period = 30;

    string UserItemPrefab = "Item - PlayFabReportOverview";
    string ReportItemPrefab = "Item - PlayFabUserData";

    void Awake()
    {
        instance = this;
    }

    public static string Base64Decode(string base64EncodedData)
    {
        // Decodes the bytes as UTF-8; input that is not valid Base64 makes Convert throw a
        // FormatException.
        return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
    }

    public void ShowPlayfabReports()
    {
        ReportManager.Instance.GetUserReport(period, reply =>
        {
            if (!string.IsNullOrEmpty(reply.Error))
            {
                QuizManagerGUI.Instance.ShowMessage(reply.Error, Color.red);
                return;
            }
            // Clearing first removes the rows from an earlier call, so numbering starts again at
            // 1.
            Reset();
            AppController.instance.mainMenu.SetActive(false);
            panel.SetActive(true);
            for (int i = 0; i < reply.result.Count; i++)
            {
                AddItem(UserItemPrefab).GetComponent<PlayFabReportOverviewItem>().Setup(i + 1, reply.result[i]);
            }
        });
    }

    public void LoadReportForPlayer(UserReport userReport)
    {
        UTILES.ClearChildren(table);
        for (int i = 0; i < userReport.answers.Count; i++)
        {
            AddItem(ReportItemPrefab).GetComponent<PlayFabUserDataItem>().Setup(i + 1, userReport.answers[i].data);
        }
    }

    GameObject AddItem(string prefab)
    {
        var item = UTILES.Clone((GameObject)Resources.Load(prefab));
        item.transform.parent = table;
        return item;
    }

    public void Reset()
    {
        panel.SetActive(false);
        UTILES.ClearChildren(table);
    }
}
