/*
 * SetInfo fills the title, message and button label and stores two scene names. Each button
 * handler later passes one stored name to LoadingScreen.CarregarCenaDiferente, so SetInfo must run
 * before either button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMessages : MenuScreensManager
{
	public Button customButton;
	public Text txtMessage, txtTitle, txtButton;

	string sceneToLoad, menuScene;



	public void SetInfo (string title, string message, string customButtonTxt, string sceneToLoad, string menuScene)
	{
		txtTitle.text = title;
		txtMessage.text = message;

		txtButton.text = customButtonTxt;

		this.sceneToLoad = sceneToLoad;
		this.menuScene = menuScene;
	}


	public void MenuButtonDown ()
	{
		SoundManager.Botao ();
		LoadingScreen.CarregarCenaDiferente (menuScene);
	}

	public void CustomButtonDown ()
	{
		SoundManager.Botao ();
		LoadingScreen.CarregarCenaDiferente (sceneToLoad);
	}
}
