/*
 * Counts down from duration seconds, showing the remaining minutes and seconds, a ring bar and a
 * label with the total duration. Enabling the component restarts the count, and StopTimer pauses
 * it without resetting time. In the last fifth of the time the labels fade toward endColor and the
 * hint image flashes. OnTimeFinished fires once when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TimerHUD : MonoBehaviour 
{
  	private static TimerHUD instance;
	public float time;
	public Text minutesLabel;
	public Text secondsLabel;
	public Text durationLabel;
	public Image timeHintImage;
    public RoundTimerBarGUI slider;
	public Color startColor;
	public Color endColor;
	public float duration = 30;
	public bool timerEnabled;

	public UnityEvent OnTimeFinished = new UnityEvent();
	public string minuteString;
	public string secondString;
	public string durationStringFormat;

    /// <summary>
    /// Set in the constructor, so the last TimerHUD constructed is the one Instance returns.
    /// </summary>
    public TimerHUD()
    {
        instance = this;
    }

    public static TimerHUD Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
	{
	}

	void UpdateDurationLabel(Color clr){
		if (durationLabel) {
			if (string.IsNullOrEmpty (durationStringFormat)) {
				// On the first call, the label's own text becomes the format, filled with {0} and
				// {1}.
				durationStringFormat = durationLabel.text;
			}

			// Under 60 s, {0} is secondString plus the two-digit seconds; otherwise it is
			// minuteString alone. {1} is the colour passed through UTILES.ToGUIHex.
			durationLabel.text = string.Format (durationStringFormat, duration < 60 ? secondString + duration.ToString (" 00")
				: minuteString, UTILES.ToGUIHex(clr));
		}
	}

	void OnEnable(){
		StartTimer ();
	}

	public void StartTimer(){
		time = 0;
		timerEnabled = true;
		UpdateDurationLabel (Color.white);
	}

	public void StopTimer()
	{
		timerEnabled = false;
	}

	void Update ()
	{
		if (!timerEnabled)
			return;

		time += Time.deltaTime;
		float remainingTime = Mathf.Max(0, duration - time);
		float minutes = Mathf.Floor (remainingTime / 60);
		// A remaining time of 75.6 gives minutes 1 and seconds 15.
		float seconds = Mathf.Floor(remainingTime - minutes * 60);
		minutesLabel.text = minutes.ToString("00");
		secondsLabel.text = seconds.ToString("00");

        // At 27 s of 30, remained is 0.1, which is below 0.2, so the labels lerp with factor 0.5.
        float remained = Mathf.Clamp(1f - (time / duration), 0, 1f);
        slider.SetValue(remained);

        if (remained<0.2f)
        {
            minutesLabel.color = Color.Lerp(endColor, Color.white, remained * 5f);
            secondsLabel.color = Color.Lerp(endColor, Color.white, remained * 5f);
            // The hint image pulses with |sin(remained·50)| rather than fading steadily.
            timeHintImage.color = Color.Lerp(endColor, Color.white, Mathf.Abs(Mathf.Sin(remained*50f)) );
        }
        else
        {
            minutesLabel.color = Color.white;
            secondsLabel.color = Color.white;
            timeHintImage.color = Color.white;
        }

		UpdateDurationLabel (timeHintImage.color);

		if (time >= duration && OnTimeFinished != null)
		{
			if (Application.isPlaying)
			{
				OnTimeFinished.Invoke ();
				// Disabled after invoking, so the event fires once per StartTimer.
				timerEnabled = false;
			}
		}
	}
}
