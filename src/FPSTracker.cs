/*
 * Keeps a running average of frames per second. It can optionally show that average in a small box
 * at the top left of the screen.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class FPSTracker : MonoBehaviour
{
	public bool PrintOnScreen;
	
	private float _averageFps;
	private int _frameCount = 0;

	public long AverageFps { get { return (long)_averageFps; } }

	private void Update()
	{
		_frameCount++;
		// This is an incremental mean: each frame moves the average by (sample − average) / frame
		// count. For example, an average of 50 after one frame and a sample of 60 on frame two
		// gives 55.
		_averageFps += (1.0f / Time.deltaTime - _averageFps) / _frameCount;
	}

	private void OnGUI()
	{
		if (PrintOnScreen)
		{
			GUI.TextArea(new Rect(0,0,40,20), AverageFps + string.Empty);
		}
	}
}
