/*
 * A serializable quiz question with text, answer strings and an integer correctAnswer.
 */
using System.Collections.Generic;

[System.Serializable]
public class Question
{
    public string text;
    public List<string> answers = new List<string>();
    public int correctAnswer;
}
