/*
 * Drives the quiz scene through the shared command host and checks what the player sees and what
 * gets saved. Taking a test goes from the PreTest click, through option clicks that advance after
 * a short wait, to a report appended to the offline file and a report card opened in place of the
 * questions. Other tests cover the countdown timer that submits unanswered questions when it
 * expires, a standalone timer's single finish event, and the status panels and their reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests : SceneTest
{
    [Fact]
    public void TakeTestSavesEvaluatedReportAndOpensCard()
    {
        Start();
        Do("click PreTest");
        Assert.Equal(" السؤال 1/3", Text("QuestionNumber"));
        Assert.Equal("SGY:Signs/hello", Text("QuestionText"));
        var options = Host.Find("Options").transform;
        var names = Enumerable.Range(0, options.childCount).Select(i => options.GetChild(i).name).ToList();
        // The first three options can come in any order, so they are sorted before comparing; the
        // two fixed choices always follow them.
        Assert.Equal(new[] { "Greeting sign", "Hello", "Thanks" }, names.Take(3).OrderBy(n => n));
        Assert.Equal(new[] { "I don't know", "Skip" }, names.Skip(3));
        // Text counts occurrences from 1, so the zero-based list index of "Hello" is shifted by
        // one.
        Assert.Equal("Hello", Text("Label", names.IndexOf("Hello") + 1));

        Do("click Hello");
        // A chosen answer does not advance at once; the question number only changes after the 0.2
        // s wait.
        Assert.Equal(" السؤال 1/3", Text("QuestionNumber"));
        Do("wait 0.2");
        Assert.Equal(" السؤال 2/3", Text("QuestionNumber"));
        Do("click Thanks");
        Do("wait 0.2");
        Do("click Hello");
        Do("wait 0.5");

        var lines = ReportLines("user1_report_offline.json");
        Assert.Single(lines);
        var report = Decode(lines[0]);
        Assert.Equal(new[] { true, true, false }, report.Answers.Select(a => a.correct));
        // Two of three correct gives 200 / 3 = 66.67, which is saved as 67.
        Assert.Equal(67, report.Score);
        // The pre-test (type 0) also records a per-user flag in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("user1_0"));
        Assert.False(Host.Find("QuestionTemplate"));
        Assert.EndsWith(" 2/3", Text("TotalCorrect"));
        Assert.EndsWith("67", Text("Score"));
        Assert.Equal("Hello", Text("SelectedAnswer", 3));
        // The third answer was "Hello", but the expected one is "Goodbye", so the card shows both.
        Assert.Equal("Goodbye", Text("CorrectAnswer", 3));
    }

    [Fact]
    public void NextWithNothingChosenShowsMessageAndAddsNoAnswer()
    {
        Start();
        Do("click PreTest");
        // Calling OnNext with no option chosen must leave the answer list empty and stay on
        // question 1.
        QuizManagerGUI.Instance.OnNext(true);
        Do("wait 0.3");
        Assert.Equal(GameConfig.NO_OPTION_SELECTED, Text("Status"));
        Assert.Equal(Color.red, Get<Text>("Status").color);
        Assert.Empty(QuizManagerGUI.Instance.ReportCard.Answers);
        Assert.Equal(" السؤال 1/3", Text("QuestionNumber"));
    }

    [Fact]
    public void TimeRunningOutSubmitsOneEntryPerQuestion()
    {
        Start();
        Do("click PreTest");
        var timer = Get<TimerHUD>("Timer");
        timer.duration = 60;
        timer.StartTimer();
        Do("wait 0.4");
        // 59.6 s left reads 00:59, never 00:60.
        Assert.Equal("00", Text("minutesLabel"));
        Assert.Equal("59", Text("secondsLabel"));
        // 59.6 / 60 = 0.9933 of the ring remains.
        Assert.InRange(Get<Image>("progressImage").fillAmount, 0.99f, 0.995f);
        Assert.Equal(Color.white, Get<Text>("secondsLabel").color);
        Do("click Hello");
        Do("wait 53.5");
        Assert.Equal("06", Text("secondsLabel"));
        Assert.InRange(Get<Text>("secondsLabel").color.g, 0.4f, 0.6f);
        // After 53.9 s, 6.1 s remain: the label reads 06, the fill is 6.1 / 60 = 0.102, and the
        // colour has moved halfway off white.
        Assert.Equal(0.1f, Get<Image>("progressImage").fillAmount, 2);
        Do("wait 6.1");
        var report = Decode(ReportLines("user1_report_offline.json").Single());
        // When time runs out, every question gets an entry, including the two that were never
        // answered, and only the first counts as correct.
        Assert.Equal(new[] { 0, 1, 2 }, report.Answers.Select(a => a.questionId));
        Assert.True(report.Answers[0].correct);
        Assert.EndsWith(" 1/3", Text("TotalCorrect"));
    }

    [Fact]
    public void TimerGUICountsDownAndFinishesOnce()
    {
        Start();
        int finished = 0;
        Do("click ToggleTimerGUI");
        Get<TimerGUI>("TimerGUI").OnTimeFinished.AddListener(() => finished++);
        Do("wait 0.38");
        Assert.Equal("00", Text("minutesLabel"));
        Assert.Equal("09", Text("secondsLabel"));
        Do("wait 9");
        Assert.Equal("00", Text("secondsLabel"));
        // 0.62 s remain here, so the label reads 00 while the colour shows the warning state.
        Assert.NotEqual(Color.white, Get<Text>("secondsLabel").color);
        Do("wait 2");
        // Two more seconds past zero must fire the finish event only once.
        Assert.Equal(1, finished);
    }

    [Fact]
    public void StatusMessagesShowAndClear()
    {
        Start();
        var quiz = QuizManagerGUI.Instance;
        quiz.ShowMessage("hello", Color.red);
        quiz.ShowMessage2("second", Color.black);
        Assert.Equal("hello", Text("Status"));
        Assert.Equal(Color.black, Get<Text>("Status2").color);
        quiz.HideMessage();
        Assert.Equal("", Get<Text>("Status", 1).text);
        Assert.Equal(Color.black, Get<Text>("Status").color);
        quiz.ShowMessage2Slider(3, 4, Color.white);
        // 3 out of 4 is shown as 75 %, and the slider holds the raw value 3.
        Assert.Equal("75 %", Text("Status2"));
        Assert.Equal(3, Get<Slider>("Slider").value);
        quiz.HideMessage2Slider();
        Assert.Null(Host.Find("Slider"));
        Assert.Equal("", Text("Status2"));
        quiz.HideMessage2();
        quiz.OnReset();
        // OnReset removes both status panels, but only after a delay.
        Do("wait 0.3");
        Assert.Null(Host.Find("StatusPanel"));
        Assert.Null(Host.Find("StatusPanel2"));
    }
}
