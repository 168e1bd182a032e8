/*
 * Exercises the engine host through a few game components in one scene. InGameMessage checks
 * Awake, Start and coroutine waits, including a second message shown over the first. FPSTracker
 * checks Update, WaitTime with MessageProbe checks delayed messages, and Object.Destroy checks
 * that destruction waits for the next step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EngineTests : GameTest
{
    [Fact]
    public void GameBehaviourRunsItsLifecycleCoroutinesInvokeAndDestroy()
    {
        InGameMessage message = null;
        GameObject box = null;
        Host.Build(() =>
        {
            message = new GameObject("Messages").AddComponent<InGameMessage>();
            box = new GameObject("Box");
            new GameObject("Label").AddComponent<Text>().transform.SetParent(box.transform);
            message.MessageBox = box;
            message.ShownTime = 1;
        });
        Assert.Same(message, InGameMessage.Instance); // Awake
        Assert.True(box.activeSelf);
        Host.Step();
        Assert.False(box.activeSelf); // Start

        bool finished = false;
        message.Show("hello", () => finished = true);
        Assert.True(box.activeSelf);
        Assert.Equal("hello", box.GetComponentInChildren<Text>().text);
        Host.RunFor(0.9f);
        Assert.False(finished);
        Host.RunFor(0.2f);
        Assert.True(finished); // WaitForSeconds
        Assert.False(box.activeSelf);
        int calls = 0;
        message.Show("one", () => calls++);
        Host.RunFor(0.5f);
        // The second message is shown 0.5 s into the first's 1 s: the box stays on at 1.1 s and is
        // off at 1.6 s.
        message.Show("two", () => calls++); // shown for its own time, its callback run once
        Host.RunFor(0.6f);
        Assert.True(box.activeSelf);
        Host.RunFor(0.5f);
        Assert.Equal(1, calls);
        Assert.False(box.activeSelf);

        var fps = new GameObject("Fps").AddComponent<FPSTracker>();
        Host.Step(10);
        // With a fixed frame time, 10 steps average to 1 / FrameTime frames per second.
        Assert.Equal((long)(1 / Host.FrameTime), fps.AverageFps); // Update

        var step = new GameObject("Step");
        var wait = step.AddComponent<WaitTime>();
        wait.TimeToWait = 0.5f;
        wait.SendStepInVerified = true;
        var seen = step.AddComponent<MessageProbe>();
        // Nothing at 0.4 s and one StepInVerified at 0.6 s, after the 0.5 s wait.
        Host.RunFor(0.4f);
        Assert.Equal(0, seen.StepIns);
        Host.RunFor(0.2f);
        Assert.Equal(1, seen.StepIns); // Invoke

        Object.Destroy(box);
        // The object still compares non-null until the next step.
        Assert.True(box != null);
        Host.Step();
        Assert.True(box == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Counts the StepInVerified and StepOutVerified messages sent to its object by name.
    /// </summary>
    internal class MessageProbe : MonoBehaviour
    {
        public int StepIns, StepOuts;
        private void StepInVerified() { StepIns++; }
        private void StepOutVerified() { StepOuts++; }
    }
}
