/*
 * Calls SoundManager.Botao and passes menuScene to LoadingScreen.CarregarCenaDiferente.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{

	public string menuScene;
	
	public void LoadMenu ()
	{
		SoundManager.Botao ();
		LoadingScreen.CarregarCenaDiferente (menuScene);
	}

}
