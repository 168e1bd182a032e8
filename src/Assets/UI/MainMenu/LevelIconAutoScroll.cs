/*
 * When a level icon gains selection on non-mobile targets, this asks the shared
 * LevelIconScrollSmoother to scroll just enough to keep that icon's row in view.
 * LevelSelectionPanel.SetAutoScroll adds this component and fills every field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Props.Init;

namespace Assets.UI.MainMenu {
	public class LevelIconAutoScroll : MonoBehaviour, ISelectHandler	{
		public ScrollRect ScrollArea;
		public float LineNumberFromBottom;
		public float LineNumberFromTop;
		public float LineNormalizedHeight;
		public LevelIconScrollSmoother Smoother;

		#region Unity
		public void OnSelect(BaseEventData eventData) {
            if(GameMode.Target == GameMode.TargetGroups.Mobile) {
                return;
            }

			// Example: row 2 from the top and row 2 from the bottom, with a line height of 1/3,
			// gives bottomLimit 0.667 and topLimit 0.333. A position above 0.667 scrolls down to
			// it, and a position below 0.333 scrolls up to it.
			float bottomLimit = LineNormalizedHeight * LineNumberFromBottom;
			float topLimit = 1f - LineNormalizedHeight * LineNumberFromTop;

			if(bottomLimit < ScrollArea.verticalNormalizedPosition) {
				Smoother.GoTo(bottomLimit);
			}

			if(topLimit > ScrollArea.verticalNormalizedPosition) {
				Smoother.GoTo(topLimit);
			}
		}
		#endregion
	}
}
