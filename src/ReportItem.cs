/*
 * Fills one detail row for one answer: looks up the question through the answer's questionId in
 * the report's question list, shows the sign name, the chosen and the correct option, and marks
 * the row when they match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportItem : MonoBehaviour
{
    public Text QuestionNo;
    public Text Question;
    public Image QuestionImage;
    public Text SelectedAnswer;
    public Image SelectedAnswerImage;
    public Text CorrectAnswer;
    public Image CorrectAnswerImage;
    public Image Correct;
    public Sprite CorrectSprite;
    public Image Background;
    public Sprite bgOrangeImage;

    void Start()
    {

    }

    public void Setup(int questionNo, ReportAnswer answer, Report report)
    {
        // Odd-numbered rows get the orange background.
        if (questionNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        QuestionNo.text = questionNo.ToString();
        var q = report.questions[answer.questionId];
        
        if (q != null)
        {
            string signPath = string.Empty;
            string signName = string.Empty;
            // The first four characters of the question text are dropped before the lookup, which
            // is exactly the length of a prefix like "SGY:"; the sign name found becomes the
            // question label.
            VideosLocations.Instance.GetSignInfo(q.text.Remove(0, 4), ref signPath, ref signName);
            Question.text = signName;

            // For "SGY:" questions the third answer is appended on a new line under the sign name.
            if (q.text.StartsWith("SGY:"))
            {
                Question.text += "\n" + q.answers[2];
            }
            

            if (answer.optionIndex != null && answer.optionIndex.Length > 0 )
            {
                // Only the first selected option is used, with any '@' removed.
                SelectedAnswer.text = q.answers[answer.optionIndex[0]].Replace("@", string.Empty).Trim();
            }
            else 
            {
                SelectedAnswer.text = string.Empty;
            }
            
            CorrectAnswer.text = q.answers[q.correctAnswer].Trim();
            // The mark is always enabled; its sprite changes to CorrectSprite only on a match,
            // otherwise it keeps its default sprite.
            Correct.enabled = true;
            if (answer.optionIndex!=null && answer.optionIndex.Length>0 && answer.optionIndex[0] == q.correctAnswer)
            {
                Correct.overrideSprite = CorrectSprite;
            }
        }
    }
}
