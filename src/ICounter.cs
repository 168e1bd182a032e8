/*
 * Base for end-game counters. Run stores a completion callback, marks the counter started and
 * calls the subclass's Run. Subclasses set Done and MetalEarned.
 */
using System;
using UnityEngine;

public abstract class ICounter : MonoBehaviour
{
	private bool _done;
	private Action _whenDone;

	public bool Done { 
		get { return _done; }
		// Once Done is true, further assignments are ignored. Before then, every assignment stores
		// the value and calls the callback, even when the value is false.
		protected set {
			if(_done) 
			{
				return;
			}
			_done = value; 
			if(_whenDone != null) 
			{ 
				_whenDone(); 
			} 
		}
	}
	protected bool Started { get; private set; }
	public int MetalEarned { get; protected set; }

	public void Run(Action whenDone)
	{
		_whenDone = whenDone;
		Started = true;
		Run();
	}

	/* Interface */
	protected abstract void Run();
}
