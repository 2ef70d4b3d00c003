/*
 * Supplies an EnhancedScroller with rows of buttons drawn from one of several data lists, picked
 * by the menuType string: the general scrolling menu, the character creation load, trait, item and
 * ability lists, or the level editor load list. Awake finds the owning menu and character creation
 * screen from the parent hierarchy. RefreshMenuData registers this object as the scroller's
 * delegate and reloads. The scroller then calls GetNumberOfCells and GetCellView, which must
 * select the same list for a given menuType.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

public class ScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public GameController gc;
	
    private List<ButtonData> myButtonsData;
	
	public EnhancedUI.EnhancedScroller.EnhancedScroller myScroller;
	
	public ButtonHelper scrollingMenuButtonPrefab;
	
	public ScrollingMenu scrollingMenu;
	public CharacterCreation characterCreation;
	
	public string menuType;
	
	
	private void Awake()
	{
        gc = GameController.gameController;
        // The scrolling menu sits on the parent and the character creation screen on the
        // grandparent; only the one matching menuType is read later, so the other may be null.
        scrollingMenu = transform.parent.GetComponent<ScrollingMenu>();
        characterCreation = transform.parent.transform.parent.GetComponent<CharacterCreation>();
    }
	
	public void RefreshMenuData(bool justLoadedMenu = false)
	{
        // Set before reloading so the reload queries this controller for counts and cells.
        myScroller.Delegate = this;
		// A freshly loaded menu starts at position 0; otherwise the current scroll bar position is
		// kept.
		if (justLoadedMenu)
			myScroller.ReloadData(0f);
		else
		{
			switch (menuType)
			{
				case "ScrollingMenu":
					// The position passed is 1 minus the scroll bar value, so a bar at 0.25
					// reloads at 0.75.
					myScroller.ReloadData(1 - scrollingMenu.scrollBar.value);
					break;
				case "Load":
					myScroller.ReloadData(1 - characterCreation.scrollBarLoad.value);
					break;
				case "Traits":
					myScroller.ReloadData(1 - characterCreation.scrollBarTraits.value);
					break;
				case "Items":
					myScroller.ReloadData(1 - characterCreation.scrollBarItems.value);
					break;
				case "Abilities":
					myScroller.ReloadData(1 - characterCreation.scrollBarAbilities.value);
					break;
                case "LevelEditorLoad":
                    myScroller.ReloadData(1 - gc.levelEditor.scrollBarLoad.value);
                    break;
            }

            
		}
	}
	
	public int GetNumberOfCells(EnhancedUI.EnhancedScroller.EnhancedScroller scroller)
	{
		// An unrecognised menuType yields zero cells, leaving the scroller empty.
		switch (menuType)
		{
			case "ScrollingMenu":
				return scrollingMenu.buttonsData.Count;
			case "Load":
				return characterCreation.buttonsDataLoad.Count;
			case "Traits":
				return characterCreation.buttonsDataTraits.Count;
			case "Items":
				return characterCreation.buttonsDataItems.Count;
			case "Abilities":
				return characterCreation.buttonsDataAbilities.Count;
            case "LevelEditorLoad":
                return gc.levelEditor.buttonsDataLoad.Count;
            default:
				return 0;
		}
	}
	
	public float GetCellViewSize(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex)
	{
        // Every row has the same fixed height of 46, whatever its index.
        return 46f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// Gets a view for the button prefab from the scroller, then fills it from the dataIndex
		// entry of the list chosen by menuType.
		ButtonHelper cellView = scroller.GetCellView(scrollingMenuButtonPrefab) as ButtonHelper;
		switch (menuType)
		{
			case "ScrollingMenu":
				cellView.RefreshContent(scrollingMenu.buttonsData[dataIndex]);
				break;
			case "Load":
				cellView.RefreshContent(characterCreation.buttonsDataLoad[dataIndex]);
				break;
			case "Traits":
				cellView.RefreshContent(characterCreation.buttonsDataTraits[dataIndex]);
				break;
			case "Items":
				cellView.RefreshContent(characterCreation.buttonsDataItems[dataIndex]);
				break;
			case "Abilities":
				cellView.RefreshContent(characterCreation.buttonsDataAbilities[dataIndex]);
                break;
            case "LevelEditorLoad":
                cellView.RefreshContent(gc.levelEditor.buttonsDataLoad[dataIndex]);
                break;
        }

        return cellView;
	}
}
/// <summary>
/// Describes one button row in the scrolling menus.
/// </summary>
public class ButtonData
{
	public string menuType;
	public string scrollingButtonType;
	public bool isActive = true;
	public bool interactable = true;
	public bool scrollingHighlighted;
	public bool scrollingHighlighted2;
	public bool scrollingHighlighted3;
	public bool scrollingHighlighted4;
	public Sprite highlightedSprite;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public ScrollingMenu scrollingMenu;
	public CharacterCreation characterCreation;
	public Canvas canvas;
	public bool hasCanvas;
	public bool resizeTextForBestFit;
	public int scrollingButtonNum;
	public Agent agent;
	public Unlock scrollingButtonUnlock;
	public InvItem scrollingButtonItem;
	public Trait scrollingButtonTrait;
	public string scrollingButtonAgentName;
	public string scrollingButtonLevelFeeling;
	public string buttonText;
	public int canvasGroupAlpha = 1;
	public SaveCharacterData saveCharacterData;
    public ChunkData chunkData;
}
