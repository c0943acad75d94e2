/*
 * Shows one question with up to Options.Length answer buttons and advances the quiz by itself.
 * Setup fills and shuffles the buttons, and a delayed enable call clears the selection state so
 * each question starts unanswered. Once an option has stayed selected for more than 0.1 seconds of
 * frames, Update calls QuizManagerGUI.Instance.OnNext once. QuizManagerGUI reads the choice
 * through IsAnyOptionSelected and GetSelectedOptionIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
public class QuizTemplateText : MonoBehaviour
{
    public int questionId = 0;

    public string questionText;

    public Text questionNumberLabel;

    public Text questionLabel;

    public Button[] Options;

    public Transform optionsRoot;

    private Question question;

    private Image questionImage;

    void Awake() {
        
    }
    
    /// <summary>
    /// Visits children in their original order and moves each to the front when Random.Range(0,
    /// 100) exceeds 50, which is 49 of its 100 values. Children named after staticAnswers entries 4
    /// and 1 go to the end instead, so they follow all the shuffled ones.
    /// </summary>
    private void shuffleChildren(Transform parent)
    {
        RectTransform[] items = new RectTransform[parent.childCount];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = parent.GetChild(i).GetComponent<RectTransform>();
        }

        foreach (var item in items)
        {
            if (item.transform == parent) continue;

            if (item.name == SignsQuisPool.instance.staticAnswers[4])
            {
                item.transform.SetAsLastSibling();
                continue;
            }

            if (item.name == SignsQuisPool.instance.staticAnswers[1])
            {
                item.transform.SetAsLastSibling();
                continue;
            }

            if (Random.Range(0, 100) > 50)
            {
                item.transform.SetAsFirstSibling();
            }
        }

    }

    public void Setup(Question q)
    {
        question = q;
        questionLabel.text = question.text.Trim();

        // Buttons beyond the question's answer count are hidden.
        for (int i = 0; i < Options.Length; i++)
        {
            var option = Options[i];
            if (i < question.answers.Count)
            {
                option.gameObject.SetActive(true);
                option.onClick.RemoveAllListeners();
                // j copies i so each listener keeps its own index; selectedAnswer is therefore the
                // answer's index in question.answers, whatever position the shuffle gives the
                // button.
                int j = i;
                option.onClick.AddListener(() => {
                    selectedAnswer = j;
                });
                var text = UTILES.findChildByName<Text>(option, "Label");
                // The button is renamed to the trimmed answer text, which is what shuffleChildren
                // compares against staticAnswers.
                option.name = text.text = question.answers[i].Trim();
            }
            else
            {
                option.gameObject.SetActive(false);
            }
        }

        shuffleChildren(optionsRoot);

        // enable runs 0.01 s later and resets selectedAnswer, timeOfSelection and finished, so a
        // click made before then is discarded.
        Invoke("enable", 0.01f);

    }

    void enable()
    {
        optionsRoot.gameObject.SetActive(true);
        finished = false;
        selectedAnswer = -1;
        timeOfSelection = 0;
    }

    /// <summary>
    /// Returns an empty array when nothing is selected, otherwise a single index.
    /// </summary>
    public int[] GetSelectedOptionIndex()
    {
        List<int> answers = new List<int>();
        if (selectedAnswer != -1)
            answers.Add(selectedAnswer);

        return answers.ToArray();
    }

    public bool IsAnyOptionSelected()
    {
        return selectedAnswer != -1;
    }

    int selectedAnswer = -1;
    float elapsed=0f;
    float timeOfSelection = 0f;
    bool finished = false;

    public void SetupQuestionNumber(int questionIndex, int TotalQuestions)
    {
        questionNumberLabel.text = " السؤال " + (questionIndex + 1) + "/" + TotalQuestions;
    }

    /// <summary>
    /// The check runs before timeOfSelection grows, so OnNext fires on the frame after the time
    /// passes 0.1; finished keeps it to once per question until enable resets it.
    /// </summary>
    void Update()
    {
        if (timeOfSelection > 0.1f&&!finished)
        {
            QuizManagerGUI.Instance.OnNext(true);
            finished = true;
        }
        if (IsAnyOptionSelected())
        {
            timeOfSelection += Time.deltaTime;
        }
        else
        {
            timeOfSelection = 0f;
        }

        elapsed += Time.deltaTime;
        if (elapsed < 1f)
            return;
        else
            elapsed = 0;
    }

}
