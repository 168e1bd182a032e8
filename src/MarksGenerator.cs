/*
 * Decides which marks the player earned by testing every Mark component on the same object. The
 * first call to GetEarnedMarks records each earned mark in Stats and raises OnMarkDistribution
 * with the count. Later calls return the cached array without testing, recording or raising the
 * event again.
 */
using Assets.Props.Player;
using UnityEngine;
using System;
using System.Collections.Generic;

public class MarksGenerator : MonoBehaviour
{
	private Mark[] _marks;
	private Mark[] _retrievedMarks;
	private bool _alreadyRetrieved;

	#region <<< Events

	public delegate void OnMarkDistributionHandler(int nbMarks);
	public static event OnMarkDistributionHandler OnMarkDistribution;

	#endregion <<<

	#region <<< Unity callbacks

	private void Start()
	{
		// Start must run before GetEarnedMarks, or _marks is still null when the loop reads it.
		_marks = GetComponents<Mark>();
	}
	
	#endregion <<<

	#region <<< Class specific

	public Mark[] GetEarnedMarks()
	{
		if(_alreadyRetrieved)
			return _retrievedMarks;

		LinkedList<Mark> obtainedMarks = new LinkedList<Mark>();
		foreach (Mark mark in _marks)
		{
			if(!mark.Obtained())
				continue; 
			obtainedMarks.AddLast(mark);
			// Recording happens only on the first pass, so each mark is added to Stats once per
			// generator.
			Stats.Instance.AddMark(mark.Name);
		}

		Mark[] retrievedMarks = new Mark[obtainedMarks.Count];
		obtainedMarks.CopyTo(retrievedMarks, 0);
		_retrievedMarks = retrievedMarks;
		_alreadyRetrieved = true;

		// Subscribers receive the number of marks earned, which can be zero.
		if(OnMarkDistribution != null)
			OnMarkDistribution(retrievedMarks.Length);

		return retrievedMarks;
	}

	#endregion <<<
}
