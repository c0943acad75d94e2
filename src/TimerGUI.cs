/*
 * Counts down from duration each time the component is enabled, writes the remaining minutes and
 * seconds to two labels, tints both labels toward endColor in the last fifth, and raises
 * OnTimeFinished once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerGUI : MonoBehaviour {

	public float time;
	public float duration = 30f;
	public Text minutesLabel;
	public Text secondsLabel;
	public Color startColor;
	public Color endColor;

	[HideInInspector]
	public bool timerEnabled;

    [HideInInspector]
    public string minuteString;

    [HideInInspector]
    public string secondString;

    [HideInInspector]
    public string durationStringFormat;

    public UnityEvent OnTimeFinished = new UnityEvent();

    void Start() {
	}

	void UpdateDurationLabel(Color clr) {
	}

	void OnEnable() {
		// Resetting here restarts the countdown on every re-enable.
		time = 0;
		timerEnabled = true;
		UpdateDurationLabel(Color.white);
	}

	void Update() {
		if(!timerEnabled) return;

		time += Time.deltaTime;
	
		// Clamped so the labels show zero, not negative time, past the deadline.
		float durTime = Mathf.Max(0, duration - time);
		// Example: 75.4 s left gives minutes 1 and seconds 15, shown as "01" and "15".
		float minutes = Mathf.Floor(durTime / 60);
		// Seconds drop their fraction, so "00" never rounds them up to 60.
		float seconds = Mathf.Floor(durTime - (minutes * 60));

        minutesLabel.text = (minutes).ToString("00");
        secondsLabel.text = (seconds).ToString("00");


        float durationLerp = Mathf.Clamp(1 - (time / duration), 0, 1);
        // Example: duration 30 and time 27 give 0.1; times 5 is 0.5, halfway from endColor to
        // white.
        if (durationLerp < 0.2f) {
            minutesLabel.color = Color.Lerp (endColor, Color.white, durationLerp * 5);
        }
        else {
            minutesLabel.color = Color.white;
        }
        // Colour In seconds and minutes.
        secondsLabel.color = minutesLabel.color;


        if (time >= duration && OnTimeFinished != null && Application.isPlaying) {
            // Cleared before invoking so the event fires once per enable.
            timerEnabled = false;
            OnTimeFinished.Invoke();
        }
    }
}
