using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that chooses the action for the slot selected in ActionPanel, with a for-loop count of 1
/// to 10.
/// </summary>
public class ActionsSelection : MenuScreensManager
{

	public ActionPanel actionPanel;
	public GameObject objFunction1, objFunction2, objFor;
	public bool enableFunction1, enableFunction2, enableFor;
	
	public Text forLoopText;
	public MenuScreensManager screenWalk, screenLeft, screenRight, screenF1, screenF2;

	int forLoopValue;

	// Use this for initialization
	void Start ()
	{
		forLoopValue = 1;
	}

	/// <summary>
	/// Function buttons appear only when both the caller asks for them and this panel's enable flag
	/// is set.
	/// </summary>
	public void Show (bool showFunction1, bool showFunction2, bool showFor)
	{
		if (showFunction1 && enableFunction1)
			objFunction1.SetActive (true);
		else
			objFunction1.SetActive (false);

		if (showFunction2 && enableFunction2)
			objFunction2.SetActive (true);
		else
			objFunction2.SetActive (false);

		// The count resets to 1 on every open, so a value never carries over from the previous
		// slot.
		forLoopValue = 1;
		forLoopText.text = forLoopValue.ToString ();

		// On is called only when the panel is not already shown.
		if (!isOn)
			On ();
	}

	//if "up" then "for" = number + 1; else "for" = number - 1
	public void ForButtonDown (bool up)
	{
		// Keeps the count within 1..10. Presses past either end only refresh the text.
		if (!up && forLoopValue > 1)
			forLoopValue--;
		else if (up && forLoopValue < 10)
			forLoopValue++;

		forLoopText.text = forLoopValue.ToString ();

		SoundManager.Botao ();

	}

	//Abre a janela específica de ações: walk, left, right, f1 e f2.
	public void ActionButtonSpecialScreen (string _whichAction)
	{
		SoundManager.Botao ();

		//Load action options
		switch (_whichAction) {

		//actions that contain more screens
		case "walkForward":
			screenWalk.On ();
			break;
		case "turnLeft":
			screenLeft.On ();
			break;
		case "turnRight":
			screenRight.On ();
			break;

			//Actions that have only one value
		case "activate":
			// Activate is loaded at once with count 1, whatever the for-loop value is.
			actionPanel.LoadAction (MainAction.MainActionType.activate, 1);
			break;
		case "function1":
			screenF1.On ();
			break;
		case "function2":
			screenF2.On ();
			break;

		}

		
		// This panel closes after any choice, including choices that open a sub-screen.
		Off ();

	}

	//Clicou no botão da ação sem abrir a janela específica
	public void ActionButtonDown (string _whichAction)
	{		
		// Every action here, activate included, takes the current for-loop count.
		SoundManager.Botao ();

		//Load action options
		switch (_whichAction) {

		//actions that do not contain more screens
		case "walkForward":
			actionPanel.LoadAction (MainAction.MainActionType.moveForward, forLoopValue);
			break;
		case "turnLeft":
			actionPanel.LoadAction (MainAction.MainActionType.turnLeft, forLoopValue);
			break;
		case "turnRight":
			actionPanel.LoadAction (MainAction.MainActionType.turnRight, forLoopValue);
			break;
			
			//Actions that have only one value
		case "activate":
			actionPanel.LoadAction (MainAction.MainActionType.activate, forLoopValue);
			break;
		case "function1":
			actionPanel.LoadAction (MainAction.MainActionType.function1, forLoopValue);
			break;
		case "function2":
			actionPanel.LoadAction (MainAction.MainActionType.function2, forLoopValue);
			break;
		}

		Off ();

	}

	//In "action screen". Load the action. Close the screens.
	public void ConfirmButton (string _whichAction)
	{
		// There is no activate case here. An unmatched name loads nothing but still closes the
		// panel.
		SoundManager.Botao ();

		//Load action options
		switch (_whichAction) {

		//Actions that have three screens
		case "walkForward":
			actionPanel.LoadAction (MainAction.MainActionType.moveForward, forLoopValue);
			break;
		case "turnLeft":
			actionPanel.LoadAction (MainAction.MainActionType.turnLeft, forLoopValue);
			break;
		case "turnRight":
			actionPanel.LoadAction (MainAction.MainActionType.turnRight, forLoopValue);
			break;

		//Actions that have only one screen
		case "function1":
			actionPanel.LoadAction (MainAction.MainActionType.function1, forLoopValue);
			break;
		case "function2":
			actionPanel.LoadAction (MainAction.MainActionType.function2, forLoopValue);
			break;
		}
		
		Off ();

	}


}
