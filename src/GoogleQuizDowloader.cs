/*
 * Downloads one sheet of a published Google spreadsheet as CSV, chosen by quizKey, logs the
 * response text and then calls FillQuizTable. A download starts from the component's context menu
 * or from the on-screen button.
 */
using UnityEngine;
using System.Collections;

public class GoogleQuizDowloader : MonoBehaviour {

	private string quizUrl = "http://docs.google.com/spreadsheet/pub?key=YOUR_SPREADSHEET_KEY&output=csv";
	public string quizKey = "YOUR_QUIZ_SPREADSHEET_KEY";

	void Start () {
		FillQuizTable();
	}

	public void PlayTween(bool forward)
	{
	}

	void FillQuizTable()
	{
	}

	[ContextMenu("Download Quiz")]
	public virtual void DownloadQuiz()
	{
		StartCoroutine(doDownloadQuiz());
	}

	void Update () {
	}

	void OnGUI()
	{
		GUILayout.BeginVertical();
		if (GUILayout.Button("Download Quiz"))
			StartCoroutine(doDownloadQuiz());
		GUILayout.EndVertical();
	}

	IEnumerator doDownloadQuiz()
	{
		// The URL is rebuilt on each download, so a quizKey changed at runtime takes effect;
		// single=true with gid=1 selects one sheet.
		quizUrl = "http://docs.google.com/spreadsheet/pub?key=" + quizKey + "&output=csv";
		WWW www = new WWW(quizUrl + "&single=true&gid=1");
		yield return www;
		Debug.Log(www.text);
		FillQuizTable();
	}
}
