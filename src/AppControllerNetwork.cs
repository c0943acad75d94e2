/*
 * Fetches a session token: GetToken starts a coroutine that posts the current user's id and name
 * to serverURL plus "get_token.jsp" and stores the "token" field of the JSON reply. On a network
 * error it logs the error and keeps the earlier token.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class AppControllerNetwork : MonoBehaviour
{
    public static AppControllerNetwork instance;

    public string serverURL;

    public string token;

    public List<string> courcesIds = new List<string>();

    public string coursesID
    {
        // Course ids joined with commas, for example {"C1","C2"} becomes "C1,C2".
        get { return string.Join(",", courcesIds); }
    }

    void Awake()
    {
        instance = this;
    }

    public void GetToken()
    {
        StartCoroutine(DoGetToken());
    }

    IEnumerator DoGetToken()
    {
        WWWForm form = new WWWForm();
        form.AddField("userID", AppController.currentUser.id);
        form.AddField("userName", AppController.currentUser.name);

        WWW www = new WWW(serverURL + "get_token.jsp", form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            yield break;
        }
        var reply = JsonMapper.ToObject(www.text);
        if (reply["token"] != null)
        {
            token = (string)reply["token"];
        }
    }
}
