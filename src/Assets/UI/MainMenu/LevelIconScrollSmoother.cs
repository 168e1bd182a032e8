/*
 * Eases a ScrollRect on the same object toward a normalized vertical target after GoTo is called.
 * The motion stops once the target is reached or, on PC/console, while the left mouse button is
 * held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Props.Init;

namespace Assets.UI.MainMenu {
	public class LevelIconScrollSmoother : MonoBehaviour {
		private ScrollRect _scrollArea;
		private bool _autoMoving = false;

		public float Speed;


		public float NormalizedTarget {
			get;
			private set;
		}

		#region Unity
		public void Start() {
			_scrollArea = GetComponent<ScrollRect>();
			NormalizedTarget = 1f;
		}

		void Update() {
			if(GameMode.Target == GameMode.TargetGroups.PCConsole && UnityEngine.Input.GetMouseButton(0)) {
				_autoMoving = false;
			}

			// Lerp with t = deltaTime * Speed closes a fixed fraction of the remaining gap each
			// frame, so the motion slows as it nears the target.
			if(_autoMoving && !Mathf.Approximately(_scrollArea.verticalNormalizedPosition, NormalizedTarget)) {
				_scrollArea.verticalNormalizedPosition = Mathf.Lerp(_scrollArea.verticalNormalizedPosition, NormalizedTarget, Time.deltaTime * Speed);
			} else {
				_autoMoving = false;
			}
		}

		#endregion

		public void GoTo(float normalizedTarget) {
			NormalizedTarget = normalizedTarget;
			_autoMoving = true;
		}
	}
}
