/*
 * Draws the program held in GameManager.Instance's actionsToRun, function1 and function2 arrays as
 * three rows of images and count labels. LoadImages rebuilds every row from scratch. In each row
 * it reads slots in order only up to the first unprogrammed one, giving each programmed slot its
 * icon and count and making the rest fully transparent. ShowImageHideOthers then highlights one
 * slot at a time on top of that state. UpdateTexts rewrites only the counts. Each image and text
 * list is indexed by array position, so it must hold an entry for every slot its code reaches.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RunningPanel : MenuScreensManager
{

	public Sprite imgWalk, imgRight, imgLeft, imgF1, imgF2, imgActivate;
	/// <summary>
	/// One image per slot of actionsToRun, function1 and function2, in the same order as the
	/// arrays.
	/// </summary>
	public List<Image> imgsMainActions, imgsFunction1, imgsFunction2;
	/// <summary>
	/// Count labels, indexed the same way as the image lists.
	/// </summary>
	public List<Text> txtMainActions, txtFunction1, txtFunction2;

	/// <summary>
	/// All three rows are redrawn from the current GameManager arrays; nothing from an earlier call
	/// is kept except sprites of slots that are not reassigned.
	/// </summary>
	public void LoadImages ()
	{
		//All inactivate when loading
		for (int i = 0; i < imgsMainActions.Count; i++)
			imgsMainActions [i].color = new Color (1, 1, 1, 0.5f);
		for (int i = 0; i < imgsFunction1.Count; i++)
			imgsFunction1 [i].color = new Color (1, 1, 1, 0.5f);
		for (int i = 0; i < imgsFunction2.Count; i++)
			imgsFunction2 [i].color = new Color (1, 1, 1, 0.5f);


		//Clear all texts
		for (int i = 0; i < GameManager.Instance.actionsToRun.Length; i++) {
			// txtMainActions needs an entry for every actionsToRun slot, or this loop throws.
			txtMainActions [i].text = string.Empty;
		}
		//Load sprites and texts of all main actions
		for (int i = 0; i < GameManager.Instance.actionsToRun.Length; i++) {
			// Drawing stops at the first unprogrammed slot. With slots 0 and 1 programmed, 2 empty
			// and 3 programmed, only 0 and 1 are drawn, and 2 and 3 become fully transparent.
			if (!GameManager.Instance.actionsToRun [i].wasProgrammed) {
				//Disable images after this
				for (int j = i; j < GameManager.Instance.actionsToRun.Length; j++) {
					imgsMainActions [j].color = new Color (0, 0, 0, 0);
				}
				break;
			}

			// An action type with no case keeps whatever sprite the image already had.
			switch (GameManager.Instance.actionsToRun [i].type) {
			//icon for img[index] changes
			case MainAction.MainActionType.activate:
				imgsMainActions [i].overrideSprite = imgActivate;
				break;
			case MainAction.MainActionType.function1:
				imgsMainActions [i].overrideSprite = imgF1;
				break;
			case MainAction.MainActionType.function2:
				imgsMainActions [i].overrideSprite = imgF2;
				break;
			case MainAction.MainActionType.moveForward:
				imgsMainActions [i].overrideSprite = imgWalk;
				break;
			case MainAction.MainActionType.turnLeft:
				imgsMainActions [i].overrideSprite = imgLeft;
				break;
			case MainAction.MainActionType.turnRight:
				imgsMainActions [i].overrideSprite = imgRight;
				break;
			}

			// Programmed slots show their stored count; the others keep the empty text set above.
			txtMainActions [i].text = GameManager.Instance.actionsToRun [i].forValue.ToString ();
		}



		//Clear all texts
		for (int i = 0; i < GameManager.Instance.function1.Length; i++) {
			// The function1 row follows the same rules as the main row.
			txtFunction1 [i].text = string.Empty;
		}
		//Load sprites and texts of all function1 actions
		for (int i = 0; i < GameManager.Instance.function1.Length; i++) {
			if (!GameManager.Instance.function1 [i].wasProgrammed) {
				//Disable images after this
				for (int j = i; j < GameManager.Instance.function1.Length; j++) {
					imgsFunction1 [j].color = new Color (0, 0, 0, 0);
				}
				break;
			}

			switch (GameManager.Instance.function1 [i].type) {
				//icon for img[index] changes
			case MainAction.MainActionType.activate:
				imgsFunction1 [i].overrideSprite = imgActivate;
				break;
			case MainAction.MainActionType.function1:
				imgsFunction1 [i].overrideSprite = imgF1;
				break;
			case MainAction.MainActionType.function2:
				imgsFunction1 [i].overrideSprite = imgF2;
				break;
			case MainAction.MainActionType.moveForward:
				imgsFunction1 [i].overrideSprite = imgWalk;
				break;
			case MainAction.MainActionType.turnLeft:
				imgsFunction1 [i].overrideSprite = imgLeft;
				break;
			case MainAction.MainActionType.turnRight:
				imgsFunction1 [i].overrideSprite = imgRight;
				break;
			}

			txtFunction1 [i].text = GameManager.Instance.function1 [i].forValue.ToString ();
		}





		//Clear all texts
		for (int i = 0; i < GameManager.Instance.function2.Length; i++) {
			// The function2 row follows the same rules again.
			txtFunction2 [i].text = string.Empty;
		}
		//Load sprites and texts of all function2 actions
		for (int i = 0; i < GameManager.Instance.function2.Length; i++) {
			if (!GameManager.Instance.function2 [i].wasProgrammed) {
				//Disable images after this
				for (int j = i; j < GameManager.Instance.function2.Length; j++) {
					imgsFunction2 [j].color = new Color (0, 0, 0, 0);
				}
				break;
			}

			switch (GameManager.Instance.function2 [i].type) {
				//icon for img[index] changes
			case MainAction.MainActionType.activate:
				imgsFunction2 [i].overrideSprite = imgActivate;
				break;
			case MainAction.MainActionType.function1:
				imgsFunction2 [i].overrideSprite = imgF1;
				break;
			case MainAction.MainActionType.function2:
				imgsFunction2 [i].overrideSprite = imgF2;
				break;
			case MainAction.MainActionType.moveForward:
				imgsFunction2 [i].overrideSprite = imgWalk;
				break;
			case MainAction.MainActionType.turnLeft:
				imgsFunction2 [i].overrideSprite = imgLeft;
				break;
			case MainAction.MainActionType.turnRight:
				imgsFunction2 [i].overrideSprite = imgRight;
				break;
			}

			txtFunction2 [i].text = GameManager.Instance.function2 [i].forValue.ToString ();
		}

	}


	/// <summary>
	/// Only the first true flag among main, function1 and function2 is acted on, checked in that
	/// order. A whichIndex of -1 re-dims the row without highlighting any slot.
	/// </summary>
	public void ShowImageHideOthers (int whichIndex, bool main, bool function1, bool function2)
	{
		if (main) {
			// The bound is the image list's Count, but the index goes into actionsToRun; the loop
			// stops at the first unprogrammed slot, so transparent images stay transparent.
			for (int i = 0; i < imgsMainActions.Count; i++) {
				if (!GameManager.Instance.actionsToRun [i].wasProgrammed) {
					break;
				}
				imgsMainActions [i].color = new Color (1, 1, 1, 0.5f);
			}
			if (whichIndex != -1) {
				imgsMainActions [whichIndex].color = new Color (1, 1, 1, 1);
				// The highlighted slot's label is rewritten from its current forValue.
				txtMainActions [whichIndex].text = GameManager.Instance.actionsToRun [whichIndex].forValue.ToString ();
			}

			// A main-row step also re-dims both function rows, which clears any highlight left
			// from a function step.
			for (int i = 0; i < imgsFunction1.Count; i++) {
				if (!GameManager.Instance.function1 [i].wasProgrammed) {
					break;
				}
				imgsFunction1 [i].color = new Color (1, 1, 1, 0.5f);
			}
			for (int i = 0; i < imgsFunction2.Count; i++) {
				if (!GameManager.Instance.function2 [i].wasProgrammed) {
					break;
				}
				imgsFunction2 [i].color = new Color (1, 1, 1, 0.5f);
			}


		} else if (function1) {
			// Function steps touch only their own row, so the main-row highlight stays as it was.
			for (int i = 0; i < imgsFunction1.Count; i++) {
				if (!GameManager.Instance.function1 [i].wasProgrammed) {
					break;
				}
				imgsFunction1 [i].color = new Color (1, 1, 1, 0.5f);
			}
			if (whichIndex != -1) {
				imgsFunction1 [whichIndex].color = new Color (1, 1, 1, 1);
				txtFunction1 [whichIndex].text = GameManager.Instance.function1 [whichIndex].forValue.ToString ();
			}

		} else if (function2) {
			for (int i = 0; i < imgsFunction2.Count; i++) {
				if (!GameManager.Instance.function2 [i].wasProgrammed) {
					break;
				}
				imgsFunction2 [i].color = new Color (1, 1, 1, 0.5f);
			}
			if (whichIndex != -1) {
				imgsFunction2 [whichIndex].color = new Color (1, 1, 1, 1);
				txtFunction2 [whichIndex].text = GameManager.Instance.function2 [whichIndex].forValue.ToString ();
			}

		}
	}


	//Update the texts around again (when the player restart)
	public void UpdateTexts ()
	{
		//Load texts of all main actions
		for (int i = 0; i < GameManager.Instance.actionsToRun.Length; i++) {
			// Only counts are rewritten, up to the first unprogrammed slot; icons and colors are
			// left untouched.
			if (!GameManager.Instance.actionsToRun [i].wasProgrammed) {
				break;
			}

			txtMainActions [i].text = GameManager.Instance.actionsToRun [i].forValue.ToString ();
		}
		
		
		
		
		//Load texts of all function1 actions
		for (int i = 0; i < GameManager.Instance.function1.Length; i++) {
			if (!GameManager.Instance.function1 [i].wasProgrammed) {
				break;
			}
			txtFunction1 [i].text = GameManager.Instance.function1 [i].forValue.ToString ();
		}
		
		
		
		
		
		//Load texts of all function2 actions
		for (int i = 0; i < GameManager.Instance.function2.Length; i++) {
			if (!GameManager.Instance.function2 [i].wasProgrammed) {
				break;
			}
			txtFunction2 [i].text = GameManager.Instance.function2 [i].forValue.ToString ();
		}
	}
}
