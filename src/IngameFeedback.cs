/*
 * Shows a text label while a countdown lasts: ShowFeedback starts it, Update subtracts each
 * frame's time, and CloseFeedback ends it early by zeroing it.
 */
using UnityEngine;

public class IngameFeedback : MonoBehaviour {

	public static IngameFeedback instance;

	private string feedback;
	private float secondsLeft;

	void Awake()
	{
		instance = this;
	}

	public void ShowFeedback(string text, float seconds)
	{
		feedback = text;
		secondsLeft = seconds;
	}

	public void CloseFeedback()
	{
		secondsLeft = 0;
	}

	void Update()
	{
		secondsLeft -= Time.deltaTime;
	}

	void OnGUI()
	{
		if (secondsLeft > 0)
		{
			GUI.Label(new Rect(0, 0, Screen.width, 50), feedback);
		}
	}
}
