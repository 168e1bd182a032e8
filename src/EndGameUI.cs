/*
 * Runs the end-of-level screen. On a loss, it shows the game-over text and buttons at once. On a
 * victory, it waits until all garbage is collected (if any ammo garbage exists), then shows the
 * central panel and runs four counters. Once all four are done, Skip turns their earnings into
 * generated metal. The buttons appear when the last end-game crate is destroyed. Victory must be
 * set before Start runs, and the two registration flags make sure OnDestroy unsubscribes only from
 * events that were joined.
 */
using UnityEngine;

public class EndGameUI : MonoBehaviour
{
	public GameObject SkipOnClickButton; //in mobile mode, it can be tapped to accelerate the counting process.
	public MetalCounter GlobalCounter;
	public GameObject TopPanel;
	public GameObject CentralPanel;
	public GameObject ButtonPanel;
	public GameObject GameOverText;

	public ICounter IGBCounter;
	public ICounter MedalCounter;
	public ICounter MarksCounter;
	public ICounter MarksDescrCounter;

	public NextLevelButton PlayOrRetryButton;
	public MetalGenerator MetalGenerator;

	/// <summary>
	/// Becomes true only when all four counters report done, and goes back to false after one Skip,
	/// so a second Skip does nothing.
	/// </summary>
	private bool _isAllEndGameInfoDone = false;

	public bool Victory { get; set; }

	private bool _registeredToCrateDestroyedEvent;
	private bool _registeredToGarbageCollectedEvent;

	private void Start()
	{
		if(SkipOnClickButton != null)
		{
			SkipOnClickButton.SetActive(false);
		}

		if (Victory)
		{
			GameOverText.SetActive(false);
			if(AGarbage.NB_AMMO_INSTANCES > 0)
			{
				_registeredToGarbageCollectedEvent = true;
				AGarbage.OnAllGarbageCollected += StartCounters;
			}
			else
			{
				StartCounters();
			}
		}
		else
		{
			GameOverText.SetActive(true);
			TopPanel.SetActive(true);
			ActivateButtons();
			CentralPanel.SetActive(false);
		}

		// Runs on both outcomes, after the branch.
		GlobalCounter.Add(Stats.Instance.GetMetalCount(true));
	}

	private void Update()
	{
		if (Assets.Props.Init.GameMode.Target == Assets.Props.Init.GameMode.TargetGroups.PCConsole)
		{
			if (Input.GetButtonDown("Submit") || Input.GetButtonDown("Cancel"))
			{
				Skip();
			}
		}
	}

	private void StartCounters()
	{
		if(_registeredToGarbageCollectedEvent)
		{
			_registeredToGarbageCollectedEvent = false;
			AGarbage.OnAllGarbageCollected -= StartCounters;
		}
		// The buttons wait for the crates, which the metal generated in Skip presumably produces.
		_registeredToCrateDestroyedEvent = true;
		EndGameCrate.OnAllCratesDestroyed += ActivateButtons;

		CentralPanel.SetActive(true);
		if (SkipOnClickButton != null)
		{
			SkipOnClickButton.SetActive(true);
		}

		// Each counter calls CheckFinished when it finishes; the completion check needs all four.
		IGBCounter.Run(CheckFinished);
		MedalCounter.Run(CheckFinished);
		MarksCounter.Run(CheckFinished);
		MarksDescrCounter.Run(CheckFinished);
	}

	public void Skip()
	{
		//can't skip while the bonuses are moving
		if (!_isAllEndGameInfoDone) return;

		CentralPanel.SetActive(false);
		TopPanel.SetActive(true);

		MetalGenerator.Generate(IGBCounter.MetalEarned, MedalCounter.MetalEarned, MarksCounter.MetalEarned);
	
		_isAllEndGameInfoDone = false;

		AudioController.Play("EGP_Reward Coin Signal 06_mono");

		if (SkipOnClickButton != null)
		{
			Destroy(SkipOnClickButton);
		}
	}

	private void CheckFinished()
	{
		if (MarksCounter.Done && IGBCounter.Done && MedalCounter.Done && MarksDescrCounter.Done)
		{
			_isAllEndGameInfoDone = true;
		}
	}

	private void ActivateButtons()
	{
		ButtonPanel.SetActive(true);
		PlayOrRetryButton.SetWinOrLoss(Victory);
		Assets.Props.Player.SpaceShip.Instance.Lock(true);
	}

    private void OnDestroy()
    {
    	if(_registeredToGarbageCollectedEvent)
		{
			AGarbage.OnAllGarbageCollected -= StartCounters;
		}
		if(_registeredToCrateDestroyedEvent)
		{
			EndGameCrate.OnAllCratesDestroyed -= ActivateButtons;
		}
    }
}
