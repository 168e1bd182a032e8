/*
 * Shows a message in a box for ShownTime seconds, then hides the box and calls the stored Finished
 * callback. Awake publishes the instance. Start finds the box's Text label and hides the box. If
 * there is no box, the message only goes to the log.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class InGameMessage : MonoBehaviour
{
	public static InGameMessage Instance { get; private set; }
	public System.Action Finished;

	public GameObject MessageBox;
	public float ShownTime;

	private Text _label;

	public void Show(string message)
	{
		Show(message, null);
	}

	public void Show(string message, System.Action finished)
	{
		// The callback is stored before the box check. On the log-only path the new callback is
		// kept but never called.
		Finished = finished;
		
		if (MessageBox == null)
		{
			Debug.Log(message);
			return;
		}
		// By-name start so StopCoroutine by string stops a message still shown, and its wait.
		StopCoroutine("DoShowMessage");
		StartCoroutine("DoShowMessage", message);
	}

	private IEnumerator DoShowMessage(string message)
	{
		_label.text = message;
		MessageBox.SetActive(true);
		yield return new WaitForSeconds(ShownTime);
		MessageBox.SetActive(false);
		// Finished is read only when the wait ends. Because the earlier coroutine is stopped, only
		// the latest message's callback can fire.
		if (Finished != null)
		{
			Finished();
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		_label = MessageBox.GetComponentInChildren<Text>();
		MessageBox.SetActive(false);
	}
}
