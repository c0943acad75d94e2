/*
 * Runs one quiz from start to submission. LoadQuiz creates a fresh Report, builds questionsIndex
 * (the order of positions to ask) and shows the first question. OnNext, OnSubmit or OnTimesUp
 * record answers into ReportCard and pass it to ReportManager.SubmitReport. qIndex steps through
 * questionsIndex, and the questionIndex property turns the current step into a position in
 * PreOrPosttest, which is also copied into ReportCard.questions. The timeup flag makes OnNext and
 * OnSubmit ignore calls after the timer ends, until OnReset clears it; the second panel and slider
 * methods work apart from this flow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuizManagerGUI : MonoBehaviour 
{
    public GameObject quizPanel;

    public GameObject contentStatePanel,contentStatePanel2;
    
    public Text contentStatus,contentStatus2;

    public GameObject weaponPartsPanel;

    public Slider contentSlider;
    
    /// <summary>
    /// questionsCount caps how many questions are asked; with 2000 a generated test of 30 questions
    /// is asked whole, as positions 0 to 29 in order.
    /// </summary>
    int qIndex=0,questionsCount=2000;

    QuizTemplateText template;

    /// <summary>
    /// Positions into PreOrPosttest in the order they are asked; qIndex is a position in this list,
    /// not in the test.
    /// </summary>
    List<int> questionsIndex = new List<int>();

    public Report ReportCard = new Report();

	// Use this for initialization
    void Start()
    {
        // Instance is a static property with no other setter, so QuizManagerGUI.Instance reads
        // null until this Start has run.
        Instance = this;
        quizPanel.gameObject.SetActive(false);
    }

    public void OnReset() 
    {
        timeup = false;
        UTILES.SetFadeEnable(quizPanel.gameObject, false);
        UTILES.SetFadeEnable(contentStatePanel, false);
        UTILES.SetFadeEnable(contentStatePanel2, false);
    }

    List<Question> PreOrPosttest = new List<Question>();

    public void LoadQuiz(GameQuestionType gameQuestionType)
    {
        ReportCard = new Report();
        ReportCard.QuizType = (int)gameQuestionType;
        questionsIndex.Clear();

        PreOrPosttest = UserGameData.Instance.GenerateTest();

        // If the test fits under the cap, every question is asked in generated order; otherwise
        // random positions are drawn and duplicates rejected through IndexOf until exactly
        // questionsCount distinct ones are held.
        if (questionsCount >= PreOrPosttest.Count)
        {
            for (int i = 0; i < PreOrPosttest.Count; i++)
            {
                questionsIndex.Add(i);
            }
        }
        else
        {
            while (questionsIndex.Count < questionsCount)
            {
                int j = Random.Range(0, PreOrPosttest.Count);
                if (questionsIndex.IndexOf(j) < 0)
                    questionsIndex.Add(j);
            }
        }

        qIndex = 0;

        // re assign question to report
        if (ReportCard.questions == null)
        {
            ReportCard.questions = new List<Question>(PreOrPosttest);
        }
        else
        {
            // A new Report already starts with an empty questions list, so after the fresh
            // ReportCard above this branch is taken; the copy keeps PreOrPosttest's positions,
            // which stored questionIds refer to.
            ReportCard.questions.Clear();
            ReportCard.questions.AddRange(PreOrPosttest);
        }

        SetupQuestion();
    }

    void SetupQuestion()
    {
        // The previous question's template is faded out before the pool supplies the one for the
        // next question.
        if (template != null)
            UTILES.SetFadeEnable(template.gameObject, false);
        

        // The label shows qIndex + 1 out of the number of questions being asked, e.g. "3/10" on
        // the third step.
        template = SignsQuisPool.ShowQuestion( PreOrPosttest[this.questionIndex]);
        template.SetupQuestionNumber(qIndex, this.questionsIndex.Count);
        
        quizPanel.SetActive(true);
    }

    /// <summary>
    /// Fades the current template out, waits half the fade duration, then fades it back in.
    /// </summary>
    IEnumerator OnQuestionChange()
    {
        UTILES.SetFadeEnable(template.gameObject, false);
        yield return new WaitForSeconds(PanelFadeEffect.Duration * 0.5f);
        UTILES.SetFadeEnable(template.gameObject, true);
    }


    bool timeup = false;

    /// <summary>
    /// Needs a selected option; records the answer, advances qIndex, and either shows the next
    /// question or submits once the last one is answered. QuizTemplateText.Update calls this
    /// automatically shortly after an option is picked.
    /// </summary>
    public void OnNext(bool btn)
    {
        if (timeup)
            return;

        if (!template.IsAnyOptionSelected())
        {
            ShowMessage(GameConfig.NO_OPTION_SELECTED, Color.red);
            return;
        }

        HideMessage();
        addResult();
        qIndex++;
        // After the last answer qIndex equals the count; OnSubmit checks the template again, and
        // it still holds the last selection.
        if (qIndex >= questionsIndex.Count)
        {
            OnSubmit();
        }
        else 
        {
            SetupQuestion();
        }
    }

    /// <summary>
    /// questionId stores the PreOrPosttest position rather than the step, and optionIndex holds
    /// zero or one option; correctness is filled in later by ReportManager.Evaluate.
    /// </summary>
    void addResult() 
    {
        ReportCard.Answers.Add(new ReportAnswer
        {
            questionId = this.questionIndex,
            optionIndex = template.GetSelectedOptionIndex()
        });
    }

    public void OnSubmit() 
    {
        if (timeup)
            return;

        if (!template.IsAnyOptionSelected())
        {
            ShowMessage(GameConfig.NO_OPTION_SELECTED, Color.red);
            return;
        }
        
        HideMessage();
        UTILES.SetFadeEnable(template.gameObject, false);
        weaponPartsPanel.SetActive(false);
        ReportManager.Instance.SubmitReport(ReportCard);
    }

    /// <summary>
    /// Keeps the current answer if one is selected, then shows and records every remaining question
    /// in one call, each with whatever the template reports as selected. With 10 questions and time
    /// running out on the 4th with nothing picked, steps 3 to 9 add 7 answers. It submits directly,
    /// skipping OnSubmit's selection check, and timeup stays set so later clicks are ignored.
    /// </summary>
    public void OnTimesUp()
    {
        timeup = true;
        Debug.Log("OnTimesUp, current question index is " + (qIndex + 1) + " and remainings are " + (questionsIndex.Count - qIndex - 1));
        
        if (template.IsAnyOptionSelected()) 
        {
            HideMessage();
            addResult();
            qIndex++;
        }

        UTILES.SetFadeEnable(template.gameObject, false);
        while (qIndex < questionsIndex.Count) 
        {
            SetupQuestion();
            addResult();
            qIndex++;
        }
        UTILES.SetFadeEnable(template.gameObject, false);
        ReportManager.Instance.SubmitReport(ReportCard);
    }
    
    public static QuizManagerGUI Instance { get; private set; }

    /// <summary>
    /// Valid only while qIndex is less than questionsIndex.Count.
    /// </summary>
    int questionIndex
    {
        get
        {
            return questionsIndex[qIndex];
        }
    }

    public void ShowMessage(string msg, Color c)
    {
        contentStatus.color = c;
        contentStatus.text = msg;
        UTILES.SetFadeEnable(contentStatePanel.gameObject, true);
    }

    /// <summary>
    /// Color, text and fade are reset only when the panel is currently active.
    /// </summary>
    public void HideMessage()
    {
        if (contentStatePanel.gameObject.activeSelf)
        {
            contentStatus.color = Color.black;
            UTILES.SetFadeEnable(contentStatePanel.gameObject, false);
            contentStatus.text = string.Empty;
        }
    }

    //////////////////////////// message 2
    public void ShowMessage2(string msg, Color c)
    {
        contentStatus2.color = c;
        contentStatus2.text = msg;
        UTILES.SetFadeEnable(contentStatePanel2.gameObject, true);
    }

    public void HideMessage2()
    {
        if (contentStatePanel2.gameObject.activeSelf)
        {
            contentStatus2.color = Color.black;
            UTILES.SetFadeEnable(contentStatePanel2.gameObject, false);
            contentStatus2.text = string.Empty;
        }
    }

    /// <summary>
    /// Sets the slider range to 0..maxValue and writes the share as a whole percent, e.g. 3 of 8
    /// gives 37.5, which the "0" format prints as "38 %".
    /// </summary>
    public void ShowMessage2Slider(int currentValue, int maxValue, Color cc)
    {
        
        if (!contentSlider.gameObject.activeSelf)
        {
            contentSlider.gameObject.SetActive(true);
        }
        contentSlider.minValue = 0;
        contentSlider.maxValue = maxValue;
        contentSlider.value = currentValue;

        contentStatus2.text = ((contentSlider.value / contentSlider.maxValue) * 100f).ToString("0") + " %";
    }

    /// <summary>
    /// Resets the range to 0..1 and clears the text, but only when the slider is visible.
    /// </summary>
    public void HideMessage2Slider()
    {
        if (contentSlider.gameObject.activeSelf)
        {
            contentSlider.gameObject.SetActive(false);
            contentSlider.minValue =0;
            contentSlider.maxValue = 1;
            contentSlider.value = 0;
            
            contentStatus2.text = string.Empty;
        }
    }
    
}
