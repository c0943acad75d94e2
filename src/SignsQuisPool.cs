/*
 * Scene-wide access point that fills one shared QuizTemplateText with a question and fades it in.
 * ShowQuestion works only after Awake has stored the instance.
 */
using UnityEngine;

public class SignsQuisPool : MonoBehaviour
{
    public static SignsQuisPool instance;

    public string[] staticAnswers;

    public QuizTemplateText template;

    void Awake()
    {
        instance = this;
    }

    public static QuizTemplateText ShowQuestion(Question q)
    {
        var template = instance.template;
        template.Setup(q);
        UTILES.SetFadeEnable(template.gameObject, true);
        return template;
    }
}
