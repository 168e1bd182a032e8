/*
 * Builds the level-select grid from ordered level JSON. CreateSelection sizes square cells to fit
 * the width, creates one icon per level, wires explicit controller navigation and per-row
 * auto-scroll, then hides the panel. Each time the panel is enabled, it selects the level with the
 * lowest completion and links the outside Selectables into the grid.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.UI.MainMenu;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;


public class LevelSelectionPanel : MonoBehaviour {
	public GameObject LevelIconPrefab;
	public GameObject BossIconPrefab;
	public GameObject Content;
	public Text UITextName;
	public int NbIconPerLine;
    public Selectable[] IncomingNavigationItems;
    public Selectable OutcomingNavigationItem;

	/// <summary>
	/// Selectors and toggles are appended together in CreateIcon, so index i in the toggle list
	/// matches the i-th selector; navigation and scrolling rely on this.
	/// </summary>
	private readonly LinkedList<LevelSelector> _sortedLevelSelectors = new LinkedList<LevelSelector>();
	private readonly List<Toggle> _sortedLevelToggles = new List<Toggle>();

    #region Unity
	void Start() {
		// Layout, navigation and scroll math divide by NbIconPerLine, so it is kept at least 1.
		if(NbIconPerLine < 1)
		{
			NbIconPerLine = 1;
		}
	}

	void OnEnable() {
		UnlockAndSelectFirstIncompleteLevel();
        SetExternalNavigation();
	}
	#endregion

    public void CreateSelection(IOrderedEnumerable<JSONValue> levels, InMenuStory story) {
		_sortedLevelSelectors.Clear();
		_sortedLevelToggles.Clear();
		var nbLevels = levels.Count();
		int nbLines = Mathf.CeilToInt(nbLevels / (float)NbIconPerLine);

		var rectTransform = (RectTransform)Content.transform;
		var gridLayout = Content.GetComponent<GridLayoutGroup>();
		Rect gridRect = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTransform);

		// Cells share the grid width after padding and gaps. With width 500, padding 10+10,
		// spacing 20 and 4 per line, each cell is (500-20-60)/4 = 105.
		float totalAvailableWidth = gridRect.size.x - gridLayout.padding.left - gridLayout.padding.right - ((NbIconPerLine - 1) * gridLayout.spacing.x);
		float cellWidth = totalAvailableWidth / NbIconPerLine;

		// Cells are square, so each line is cellWidth tall; 10 levels at 4 per line make 3 lines
		// with 2 vertical gaps.
		float totalHeight = (cellWidth * nbLines) + gridLayout.spacing.y * (nbLines - 1) + gridLayout.padding.top + gridLayout.padding.bottom;

		gridLayout.cellSize = new Vector2(cellWidth, cellWidth);
		rectTransform.anchoredPosition = new Vector2(0, 0);
		rectTransform.sizeDelta = new Vector2(0, totalHeight);

		bool lockedByBoss = false;
		var i=0;
		foreach(var levelData in levels) {
            var unlocked = story.IsLevelUnlocked(levelData);
			// The flag is sticky: once any level is not unlocked, it and every later level get
			// lockedByBoss = true, which Setup uses only for incomplete levels.
			lockedByBoss |= !unlocked;
			i++;
			LevelSelector.Completion completion = story.LevelCompletion(levelData.Obj);
			CreateIcon(levelData.Obj, completion, lockedByBoss, i);
		}
        SetInternalNavigation();

		SetAutoScroll(totalHeight, GetComponent<RectTransform>().rect.height);
		// The panel starts hidden; OnEnable picks the selection and outer navigation when it is
		// shown.
		gameObject.SetActive(false);
	}

	private void CreateIcon(JSONObject level, LevelSelector.Completion completion, bool lockedByBoss, int lvlNum) {
		// A level counts as a boss only if it has a "boss" key set to true. Boss icons use the
		// other prefab and show no number.
		bool isBossLevel = level.ContainsKey("boss") && level["boss"].Boolean == true;
		GameObject icon;
		if(!isBossLevel) {
			icon = Instantiate(LevelIconPrefab);
		} else {
			icon = Instantiate(BossIconPrefab);
		}

        var itemRectTransform = icon.GetComponent<RectTransform>();
		itemRectTransform.SetParent(Content.transform, false);

		LevelSelector levelSelector = icon.GetComponent<LevelSelector>();
		levelSelector.LevelName = level["levelfile"].Str;
		_sortedLevelSelectors.AddLast(levelSelector);

		Toggle toggle = icon.GetComponentInChildren<Toggle>();
		toggle.isOn = false;
		toggle.group = GetComponentInParent<ToggleGroup>();
		
        
        var toggleNavigation = toggle.navigation;
        // Explicit mode makes the toggle use the neighbours set in SetInternalNavigation instead
        // of automatic ones.
        toggleNavigation.mode = UnityEngine.UI.Navigation.Mode.Explicit;
        toggle.navigation = toggleNavigation;

		_sortedLevelToggles.Add(toggle);
		icon.name = "Level_" + lvlNum + (isBossLevel?"_boss":string.Empty);

		if(!isBossLevel) {
			levelSelector.Setup(completion, lockedByBoss, lvlNum);
		} else {
			levelSelector.Setup(completion, lockedByBoss);
		}
	}
	public void UpdateText(string text) {
		UITextName.text = text;
	}

	private void UnlockAndSelectFirstIncompleteLevel() {
		if(_sortedLevelSelectors == null || _sortedLevelSelectors.Count == 0) return;

		LevelSelector firstIncomplete = null;
		LevelSelector.Completion completion = LevelSelector.Completion.GOLD;
		foreach(var level in _sortedLevelSelectors) {
			level.UnSelectLevel();

			// A strict < starting from GOLD picks the first level holding the lowest completion
			// below GOLD. For example, GOLD, BRONZE, INCOMPLETE, INCOMPLETE selects the third.
			if(level.LevelCompletion < completion) {
				completion = level.LevelCompletion;
				firstIncomplete = level;
			}
		}


		// If every level is GOLD, nothing was picked and the first level is used.
		if(completion == LevelSelector.Completion.GOLD) {
			firstIncomplete = _sortedLevelSelectors.First.Value;
		}

        firstIncomplete.Unlock();
		firstIncomplete.SelectLevel();
	}

    private void SetInternalNavigation() {
        if (_sortedLevelToggles.Count == 0) {
            return;
        }

		for(int i = 0, levelIndex = 0; i < _sortedLevelToggles.Count; i++, levelIndex++) {
            var currentItem = _sortedLevelToggles[i];
            var currentNavigation = currentItem.navigation;

            if (levelIndex - 1 >= 0) {
                var leftItem = _sortedLevelToggles[levelIndex - 1];
                currentNavigation.selectOnLeft = leftItem;
            }

            if (levelIndex + 1 < _sortedLevelToggles.Count) {
                var rightItem = _sortedLevelToggles[levelIndex + 1];
                currentNavigation.selectOnRight = rightItem;
            }

            // Up and down step a whole line: with 4 per line, index 6 goes up to 2 and down to 10
            // if that exists.
            if (levelIndex - NbIconPerLine >= 0) {
                var upItem = _sortedLevelToggles[levelIndex - NbIconPerLine];

                currentNavigation.selectOnUp = upItem;
            }

            if(levelIndex + NbIconPerLine < _sortedLevelToggles.Count) {
                var downItem = _sortedLevelToggles[levelIndex + NbIconPerLine];

                currentNavigation.selectOnDown = downItem;
            } else {
                // Toggles with no icon a line below, including the whole last row, send down to
                // OutcomingNavigationItem.
                currentNavigation.selectOnDown = OutcomingNavigationItem;
            }

            // The first icon of each row sends left to the first incoming item that is active and
            // enabled, replacing the link to the previous icon. If none qualifies, left keeps that
            // link.
            if (i % NbIconPerLine == 0) {
                var incomingItemIndex = 0;
                for (; IncomingNavigationItems.Length > incomingItemIndex; incomingItemIndex++) {
                    if (IncomingNavigationItems[incomingItemIndex].IsActive() && IncomingNavigationItems[incomingItemIndex].enabled)
                    {
                        break;
                    }
                }
                
                if(IncomingNavigationItems.Length > 0 && incomingItemIndex < IncomingNavigationItems.Length)
                {
                    currentNavigation.selectOnLeft = IncomingNavigationItems[incomingItemIndex];
                }
            }

			currentItem.navigation = currentNavigation;
		}
	}

    private void SetExternalNavigation() {
        if (_sortedLevelToggles.Count == 0) {
            return;
        }

        // Every incoming item leads right into the first icon, and the outgoing item leads up to
        // the last icon.
        foreach (var incomingItem in IncomingNavigationItems) {
            var itemNavigation = incomingItem.navigation;
            itemNavigation.selectOnRight = _sortedLevelToggles[0];

            incomingItem.navigation = itemNavigation;
        }

        var outcomingItemNavigation = OutcomingNavigationItem.navigation;
        outcomingItemNavigation.selectOnUp = _sortedLevelToggles.Last();

        OutcomingNavigationItem.navigation = outcomingItemNavigation;
    }

	private void SetAutoScroll(float totalHeight, float visibleContentHeight) {
		var scroller = GetComponent<ScrollRect>();
		var smoother = GetComponent<LevelIconScrollSmoother>();

		// Example: content 1000 tall with 5 lines and 400 visible. Each line is 200 of a 600
		// scrollable range, so lineNormalizedHeight is 1/3.
		float heightInLines = Mathf.Ceil(_sortedLevelToggles.Count / (float)NbIconPerLine);
		float lineNormalizedHeight = (totalHeight/heightInLines)/(totalHeight-visibleContentHeight);

		for(int i=0; i<_sortedLevelToggles.Count;i++) {
			var lineNumberFromTop = Mathf.Floor((float)i/NbIconPerLine);
			var lineNumberFromBottom = heightInLines - lineNumberFromTop - 1;

			var toggleSelector = _sortedLevelToggles[i];
			var autoScroll = toggleSelector.gameObject.AddComponent<LevelIconAutoScroll>();
			autoScroll.LineNumberFromTop = lineNumberFromTop;
			autoScroll.LineNumberFromBottom = lineNumberFromBottom;
			autoScroll.LineNormalizedHeight = lineNormalizedHeight;
			autoScroll.ScrollArea = scroller;
			autoScroll.Smoother = smoother;
		}
	}
}
