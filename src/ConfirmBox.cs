/*
 * A modal prompt with either Yes/No or a single Close button. Callers set NavigationItemOnClose,
 * assign PromptYesNo or PromptCloseOnly, subscribe to OnConfirm or OnCancel, then activate the
 * object. Any answer runs the matching event, drops every subscriber, returns UI focus and
 * deactivates the box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ConfirmBox : MonoBehaviour 
{
	public delegate void Confirm();
	public event Confirm OnConfirm;

	public delegate void Cancel();
	public event Cancel OnCancel;

	public GameObject NavigationItemOnClose { get; set; }

	public Text PromptLabel;
	public GameObject YesButton;
	public GameObject NoButton;
	public GameObject CloseButton;

	public string PromptYesNo { set 
	{
		PromptLabel.text = value;
		YesNoOptions();
	}}

	public string PromptCloseOnly { set 
	{
		PromptLabel.text = value;
		CloseOption();
	}}

	public void Update()
	{
		// Any positive Cancel input counts as refusing, which also closes the box, so Update stops
		// running afterwards.
		if(Input.GetAxis("Cancel") > 0)
		{
			Refuse();
		}
	}

	public void Accept()
	{
		if(OnConfirm != null)
		{
			OnConfirm();
		}
		// Handlers are cleared after each answer, so subscribers from one prompt never fire for
		// the next.
		ClearHandlers();
		_dismiss();
	}

	public void Refuse()
	{
		if(OnCancel != null)
		{
			OnCancel();
		}
		ClearHandlers();
		_dismiss();
	}

	private void ClearHandlers()
	{
		OnConfirm = null;
		OnCancel = null;
	}

	private void _dismiss()
	{
		if(NavigationItemOnClose != null)
		{
			EventSystem.current.SetSelectedGameObject(NavigationItemOnClose);
		}
		// Cleared so a later prompt does not restore focus to an old item unless the caller sets
		// it again.
		NavigationItemOnClose = null;
		gameObject.SetActive(false);
	}

	private void YesNoOptions()
	{
		YesButton.SetActive(true);
		NoButton.SetActive(true);
		CloseButton.SetActive(false);
		// No is focused by default, so a stray Submit declines.
		EventSystem.current.SetSelectedGameObject(NoButton);
	}

	private void CloseOption()
	{
		YesButton.SetActive(false);
		NoButton.SetActive(false);
		CloseButton.SetActive(true);
		EventSystem.current.SetSelectedGameObject(CloseButton);
	}
}
