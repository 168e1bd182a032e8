/*
 * Runs one step of a chained tutorial, one step per game object. Enabling a step checks its
 * one-time key and every SineQuaNon on the object, and either failing check hands over to
 * NextStep. Otherwise the step steps in: it shows its text, toggles two objects, and runs every
 * WorkStep on the object. It then steps out: it reverses the toggles, runs the work steps' exit,
 * stores the key, and enables NextStep. Either transition can wait for a StepInVerified or
 * StepOutVerified message from a sibling component. Dispose destroys this step and every later
 * one.
 */
using System;
using UnityEngine;

public class TutorialStep : MonoBehaviour, IDisposable
{
    public TutorialPanel TutoPanel;

    public string TextToSay;
    public TutorialPanel.Characters Character;
    public TutorialPanel.Panels WhichPanel;

    [Tooltip("The panel will fade into the screen")]
    public bool FadeIn;
    [Tooltip("The panel will fade out of the screen")]
    public bool FadeOut;

    [Tooltip("This object will be activated when stepping in, and deactivated when stepping out")]
    public GameObject ActivateWhenSteppingIn;
    [Tooltip("This object will be deactivated when stepping in, and activated when stepping out")]
    public GameObject DeactivateWhenSteppingIn;

    [Tooltip("On StepIn, the step will wait for a 'ConditionVerified' message to actually start.")]
    public bool StepInOnCondition;
    [Tooltip("On StepOut, the step will wait for a 'StepOutVerified' message to actually start.")]
    public bool StepOutOnCondition;

    [Tooltip("If given a key, this step will be played only once in the game, and will skip to the next step instead.")]
    public string StepKey;

    /// <summary>
    /// Enabled when this step ends or is skipped, and its own OnEnable then starts it. Null ends
    /// the chain.
    /// </summary>
    public TutorialStep NextStep;

    /// <summary>
    /// True only while a transition waits, so verify messages arriving at other times are ignored.
    /// </summary>
    private bool _waitingForStepInCondition;
    private bool _waitingForStepOutCondition;

    void Awake()
    {
        _waitingForStepInCondition = false;
        _waitingForStepOutCondition = false;
        if (ActivateWhenSteppingIn)
        {
            // Hidden from the start so it appears only on step-in.
            ActivateWhenSteppingIn.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on every enable, so a step that is enabled again later runs again unless its key is
    /// stored.
    /// </summary>
    void OnEnable()
    {
        ReadyToStepIn();
    }

    public void ReadyToStepIn()
    {
        // GetInt returns 0 for unset keys, so a keyed step runs until StepOut stores 1.
        if (!string.IsNullOrEmpty(StepKey) && PlayerPrefs.GetInt(StepKey) == 1)
        {
            if (NextStep)
            {
                NextStep.gameObject.SetActive(true);
            }
            gameObject.SetActive(false);
            return;
        }
        // The first false condition skips the step without running its text or work steps.
        var sqnList = GetComponents<SineQuaNon>();
        foreach (var sqn in sqnList)
        {
            if (!sqn.Query())
            {
                if (NextStep)
                {
                    NextStep.gameObject.SetActive(true);
                }
                gameObject.SetActive(false);
                return;
            }
        }
        if (StepInOnCondition)
        {
            // A sibling such as a wait script later sends StepInVerified to continue.
            _waitingForStepInCondition = true;
        }
        else
        {
            StepIn();
        }
    }

    /// <summary>
    /// Called by name through SendMessage from sibling components. Early or repeated messages
    /// return here.
    /// </summary>
    void StepInVerified()
    {
        if(!_waitingForStepInCondition)
        {
            return;
        }
        _waitingForStepInCondition = false;
        StepIn();
    }

    void StepIn()
    {
        if (ActivateWhenSteppingIn)
        {
            ActivateWhenSteppingIn.SetActive(true);
        }

        if (DeactivateWhenSteppingIn)
        {
            DeactivateWhenSteppingIn.SetActive(false);
        }

        TutoPanel.Say(TextToSay, Character, WhichPanel);

        if (FadeIn)
        {
            TutoPanel.FadeIn(WhichPanel);
        }

        // Work steps run after the text and fade, in component order, and before step-out can
        // begin.
        var worksteps = GetComponents<WorkStep>();
        foreach (var workstep in worksteps)
        {
            workstep.WorkStepIn();
        }
        // Without StepOutOnCondition the step ends within this same call.
        ReadyToStepOut();
    }

    void ReadyToStepOut()
    {
        if (StepOutOnCondition)
        {
            _waitingForStepOutCondition = true;
        }
        else
        {
            StepOut();
        }
    }

    void StepOutVerified()
    {
        if (!_waitingForStepOutCondition)
        {
            return;
        }
        _waitingForStepOutCondition = false;
        StepOut();
    }

    void StepOut()
    {
        if (FadeOut)
        {
            TutoPanel.FadeOut(WhichPanel);
        }

        if (ActivateWhenSteppingIn)
        {
            ActivateWhenSteppingIn.SetActive(false);
        }
        if (DeactivateWhenSteppingIn)
        {
            DeactivateWhenSteppingIn.SetActive(true);
        }

        var worksteps = GetComponents<WorkStep>();
        foreach (var workstep in worksteps)
        {
            workstep.WorkStepOut();
        }

        // The key is stored only on a completed step-out, so a skipped step can still run next
        // time.
        if(!string.IsNullOrEmpty(StepKey))
        {
            PlayerPrefs.SetInt(StepKey, 1);
        }

        // Without NextStep the finished step stays active.
        if (NextStep)
        {
            // This step is disabled first. Enabling NextStep runs its OnEnable at once, which can
            // carry the chain on inside this call.
            gameObject.SetActive(false);
            NextStep.gameObject.SetActive(true);
        }
    }

    public void Dispose()
    {
        // The following steps are disposed too
        if(NextStep)
        {
            NextStep.Dispose();
        }
        // Destroy takes effect at the end of the frame, after every later step has been scheduled
        // the same way.
        Destroy(gameObject);
    }
}
