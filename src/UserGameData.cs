/*
 * Scene singleton, set in Awake, that holds questions and video subjects. GenerateTest returns a
 * shallow copy of all questions in their stored order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserGameData : MonoBehaviour
{
    public static UserGameData Instance;

    public List<Question> questions = new List<Question>();

    public List<VideosLocations.VideosSubject> videos = new List<VideosLocations.VideosSubject>();

    void Awake()
    {
        Instance = this;
    }

    public List<Question> GenerateTest()
    {
        return new List<Question>(questions);
    }
}
