/*
 * Holds a GameConfigReply with two integer settings and a set of static Arabic user-facing
 * messages, and registers itself as the static Instance. Instance is set in Start, so code that
 * reads it before this object's first Start sees whatever it held before.
 */
using UnityEngine;
using System.Collections;
using System.IO;     // for using the StreamReader class
using System.Text;    // for using the StringBuilder class

public class GameConfigReply {
	public int PreTestFirst;
	public int WatchAllVideosSequentially;

}

public class GameConfig : UnityEngine.MonoBehaviour {

	public static GameConfig Instance;

    public GameConfigReply Reply;
     
    public static string NO_OPTION_SELECTED = "الرجاء اختيار الإجابة الصحيحة ثم الانتقال إلى السؤال التالي";
	public static string DOWNLOADING_DATA = "تحميل البيانات ...";
    public static string NO_UPDATE_AVAILABLE = "لا يوجد تحديث متوفر";
    public static string PLEASE_CHECK_INTERNET = " الرجاء التحقق من اتصال جهازك بالإنترنت";
    public static string NO_REPORTS_AVAILABLE = "لم ترد تقارير";
    public static string NO_QUESTIONS_AVAILABLE = "لا توجد اسئلة";
    public static string TOTAL_SCORE = "مجموع النقاط";
    public static string QUESTION = "السؤال";


    // Use this for initialization
    void Start () {
		Instance = this;
    }
    public void GetGameConfigs()
	{
		// Runs as a coroutine on this component, so it stops if the GameObject is deactivated or
		// destroyed.
		StartCoroutine(_GetGameConfigs());
	}

	IEnumerator _GetGameConfigs()
	{
        yield return null;
    }
}
