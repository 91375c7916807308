/*
 * Lets the player program slots: MainActionButton or FunctionActionButton records the pending slot
 * and opens the ActionsSelection panel, whose buttons call LoadAction back with an action type and
 * a count. LoadAction writes that choice into GameManager.Instance's actionsToRun, function1 or
 * function2 array, chosen by the flags the last selection call set. It then updates the slot's
 * icon and count text. allImages and allTextForValues are shared by both kinds of slot: main slots
 * sit at their own index and function slots at 10 plus the button index. RunButton closes both
 * panels and then calls GameManager.Instance.LoadAllImages.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActionPanel : MenuScreensManager
{
	public ActionsSelection actionsPanel;
	/// <summary>
	/// Set interactable again at the end of every LoadAction and CancelAction.
	/// </summary>
	public List<Button> allActionsButtons;
	/// <summary>
	/// Indexed like allImages; LoadAction skips the write when the list is null, too short, or the
	/// entry is null.
	/// </summary>
	public List<Text> allTextForValues;
	public List<Image> allImages;
	public Button runButton;

	public Sprite imgWalk, imgRight, imgLeft, imgF1, imgF2, imgActivate;

	bool actionsPanelEnabled;
	/// <summary>
	/// Both false means the pending slot is a main slot in actionsToRun; FunctionActionButton sets
	/// exactly one of them.
	/// </summary>
	bool function1Enabled, function2Enabled;
	/// <summary>
	/// Index of the pending slot; LoadAction turns it into an allImages index for function slots,
	/// see there.
	/// </summary>
	int indexSelected;
	
	// Use this for initialization
	void Start ()
	{
		actionsPanelEnabled = false;
		function1Enabled = false;
		function2Enabled = false;
	}

	public void MainActionButton (int _index)
	{
		// Closes every ActionsSelection in the scene before actionsPanel is reopened, so a panel
		// left open by an earlier slot does not stay on screen.
		ActionsSelection[] all = FindObjectsOfType <ActionsSelection>();

		for (int i = 0; i < all.Length; i++)
			all [i].Off ();

		SoundManager.Botao ();

		indexSelected = _index;

		// Dims every slot to alpha 0.25 and leaves only the chosen one opaque; _index must be a
		// valid allImages index.
		for (int i = 0; i < allImages.Count; i++)
			allImages [i].color = new Color (1, 1, 1, 0.25f);
		allImages [_index].color = new Color (1, 1, 1, 1);

		actionsPanelEnabled = true;
		actionsPanel.Show (true, true, true);

		// Clearing both flags sends the next LoadAction to actionsToRun.
		function1Enabled = false;
		function2Enabled = false;
	}

	public void FunctionActionButton (int _index)
	{

		function1Enabled = false;
		function2Enabled = false;

		// Buttons 0 to 4 belong to function1 and 5 upward to function2, so _index 7 selects
		// function2.
		if (_index < 5)
			function1Enabled = true;
		else
			function2Enabled = true;

		for (int i = 0; i < allImages.Count; i++)
			allImages [i].color = new Color (1, 1, 1, 0.25f);

		// Function slots start at offset 10 in allImages, so button 7 highlights allImages[17].
		allImages [10 + _index].color = new Color (1, 1, 1, 1);

		SoundManager.Botao ();

		indexSelected = _index;
		actionsPanelEnabled = true;
		// For function slots Show hides both function entries and keeps only the count control.
		actionsPanel.Show (false, false, true);
	}


	public void RunButton ()
	{

		SoundManager.Botao ();

		Off ();
		actionsPanel.Off ();

		GameManager.Instance.LoadAllImages ();

	}

	public void CloseButton ()
	{
		SoundManager.Botao ();
		Off ();
	}

	public void OpenButton ()
	{
		SoundManager.Botao ();
		On ();
	}

	//Function for "ok" button (cancel the actual action)
	public void CancelAction ()
	{
		//Make all images normals
		for (int i = 0; i < allImages.Count; i++)
			allImages [i].color = new Color (1, 1, 1, 1);


		//Make all actions buttons interactibles
		for (int i = 0; i < allActionsButtons.Count; i++)
			allActionsButtons [i].interactable = true;


		ActionsSelection[] all = FindObjectsOfType <ActionsSelection>();
		
		for (int i = 0; i < all.Length; i++)
			all [i].Off ();

		actionsPanelEnabled = false;
	}


	/// <summary>
	/// Relies on indexSelected and the flags left by the last MainActionButton or
	/// FunctionActionButton call, so one of those must run first.
	/// </summary>
	public void LoadAction (MainAction.MainActionType _whichAction, int _forValue)
	{

		//Make all images normals
		for (int i = 0; i < allImages.Count; i++)
			allImages [i].color = new Color (1, 1, 1, 1);

		//Main actions panel
		if (!function1Enabled && !function2Enabled) {
			GameManager.Instance.actionsToRun [indexSelected].type = _whichAction;
			GameManager.Instance.actionsToRun [indexSelected].forValue = _forValue;
			GameManager.Instance.actionsToRun [indexSelected].wasProgrammed = true;
		}
		
		//Function1 actions
		if (function1Enabled) {
			// Function slots also store the count as forValueMax; main slots leave forValueMax
			// unchanged.
			GameManager.Instance.function1 [indexSelected].type = _whichAction;
			GameManager.Instance.function1 [indexSelected].forValue = _forValue;
			GameManager.Instance.function1 [indexSelected].forValueMax = _forValue;
			GameManager.Instance.function1 [indexSelected].wasProgrammed = true;
			// Turns the function1 index into its allImages index, so button 3 becomes 13.
			indexSelected += 10;
		}

		//Function2 actions
		if (function2Enabled) {
			// Buttons 5 and up map to function2 from 0: button 7 writes function2[2], then adding
			// 15 gives 17, which is 10 plus the button index, as in FunctionActionButton.
			indexSelected -= 5;
			GameManager.Instance.function2 [indexSelected].type = _whichAction;
			GameManager.Instance.function2 [indexSelected].forValue = _forValue;
			GameManager.Instance.function2 [indexSelected].forValueMax = _forValue;
			GameManager.Instance.function2 [indexSelected].wasProgrammed = true;
			Debug.Log ("Teste: " + _whichAction.ToString () + " |  for: " + _forValue);
			indexSelected += 15;
		}


		if (allTextForValues != null && allTextForValues.Count > indexSelected && allTextForValues [indexSelected] != null) {
			allTextForValues [indexSelected].text = _forValue.ToString ();
		}



		// Only the slot's icon changes here; an action type with no case keeps its previous
		// sprite.
		switch (_whichAction) {
		//icon for img[index] changes
		case MainAction.MainActionType.activate:
			allImages [indexSelected].overrideSprite = imgActivate;
			break;
		case MainAction.MainActionType.function1:
			allImages [indexSelected].overrideSprite = imgF1;
			break;
		case MainAction.MainActionType.function2:
			allImages [indexSelected].overrideSprite = imgF2;
			break;
		case MainAction.MainActionType.moveForward:
			allImages [indexSelected].overrideSprite = imgWalk;
			break;
		case MainAction.MainActionType.turnLeft:
			allImages [indexSelected].overrideSprite = imgLeft;
			break;
		case MainAction.MainActionType.turnRight:
			allImages [indexSelected].overrideSprite = imgRight;
			break;
		}

		//Make all images normals
		allImages [indexSelected].color = new Color (1, 1, 1, 1);

		//Make all actions buttons interactibles
		for (int i = 0; i < allActionsButtons.Count; i++)
			allActionsButtons [i].interactable = true;

	}
}
