/// <summary>
/// The test kind passed to StartTest: 0 before training, 1 after training.
/// </summary>
public enum GameQuestionType
{
    PreTraining = 0,
    PostTraining = 1
}
