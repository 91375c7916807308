/*
 * Calls SoundManager.Botao, closes this tutorial page and opens the screen passed to ButtonDown.
 */
using UnityEngine;

public class Tutorials : MenuScreensManager {


	public void ButtonDown (MenuScreensManager whichScreen)
	{
		SoundManager.Botao ();
		Off ();
		whichScreen.On ();
	}

}
