using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown timer that drives the HUD label and fill images. At zero it records fail reason 1 and
/// opens the fail dialog.
/// </summary>
public class GTimer : MonoBehaviour
{
    //Timer Display
    public Text timerLabel;
    //Image Timer Reference
    public Image timerImage;
    //Image Timer Reference2
    public Image timerBar;
    //Current Time
    [SerializeField]
    private float CurrentTime;
    //Make the Timer false by default, press start to start the timer
    public bool TimerEnabled;
    //Time allocated to finish the Timer
    public float time = 1f;
    public GamePlayHud _GameDialogsHandler;
    void Start()
    {
        //Reset and show current time.
        ResetTimer();
    }

    void Update()
    {
        //Only run when the TimerEnabled = true
        if (TimerEnabled)
        {
            //Substract Current time, stopping at zero so the label and bars end at 00:00 and 0
            CurrentTime = Mathf.Max(CurrentTime - Time.deltaTime, 0);
            //Assign Minutes from Current Time
            float minutes = Mathf.Floor(CurrentTime / 60);

            //Assign whole Seconds from Current Time
            float seconds = Mathf.Floor(CurrentTime % 60);

            //Clamp the minutes to zero below one minute
            if (minutes < 1)
                minutes = 0;

            //Assign Timer to the Text Label to show on the screen.
            if (timerLabel)
            {
                // Minutes and seconds, for example 125.4 seconds left shows "02:05".
                timerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }

            //Assign Current Time for Image Timer
            if (timerImage)
            {
                // Fraction of time remaining, for example 30 left of 120 gives 0.25. The time
                // field must not be zero.
                timerImage.fillAmount = CurrentTime / time;
            }
            //Assign Current Time for Image Timer2
            if (timerBar)
            {
                timerBar.fillAmount = CurrentTime / time;
            }
            //When the Timer Finished, do something...
            if (CurrentTime <= 0)
            {
                // Disable the timer first so the fail dialog is raised once, not on every later
                // frame.
                TimerEnabled = false;
                CurrentTime = 0;
                //TimerFinished Function where you could add more codes to perform some actions
                TimerFinished();
            }
        }
    }

    //Call this function, if you wish to start the timer
    public void StartTimer(float m_time)
    {
        time = m_time;
        ResetTimer();
        TimerEnabled = true;
    }

    /// <summary>
    /// Resets the timer without starting it. The caller sets TimerEnabled itself, as GamePlayHud
    /// does after closing the objective.
    /// </summary>
    public void SetTimer(float m_time)
    {
        time = m_time;
        ResetTimer();
    }

    //Call, Reset and Start the Timer
    public void StartTimer()
    {
        StartTimer(time);
    }

    //Reset the Timer
    public void ResetTimer()
    {
        CurrentTime = time;

        //Reset Timer if Image Timer is Assigned
        if (timerImage)
        {
            timerImage.fillAmount = 1f;
        }
        //Reset Timer if Image Timer2 is Assigned
        if (timerBar)
        {
            timerBar.fillAmount = 1f;
        }
    }

	public float GetRemaingSeconds()
	{
		return CurrentTime;
	}

	/// <summary>
	/// With the timer enabled, the next Update takes the finish branch and fails the level.
	/// </summary>
	public void SkipTimer()
	{
		CurrentTime = 0;
	}

    //Do Something when Timer Finished
    private void TimerFinished()
    {
		// Index into GamePlayHud._levelFailureReason. HealthScript uses 0 for a destroyed player
		// car.
		Constant.reasonOfLevelFail = 1;
        _GameDialogsHandler.ShowFailedDialog();
    }
}
