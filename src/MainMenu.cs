/*
 * Shows one of three panels at a time, objMain, objCredits or objFases, by turning the other two
 * off. It starts scenes by passing a name to LoadingScreen.CarregarCenaDiferente.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public string firstScene;

	public GameObject objMain, objCredits, objFases;

	public void Start ()
	{
		objMain.SetActive (true);
		objCredits.SetActive (false);
		objFases.SetActive (false);
	}

	public void CreditsButton ()
	{
		SoundManager.Botao ();

		objCredits.SetActive (true);
		objMain.SetActive (false);
		objFases.SetActive (false);

	}

	public void LevelsButton ()
	{
		SoundManager.Botao ();

		objCredits.SetActive (false);
		objMain.SetActive (false);
		objFases.SetActive (true);

	}

	public void BackButton ()
	{
		SoundManager.Botao ();

		objMain.SetActive (true);
		objCredits.SetActive (false);
		objFases.SetActive (false);

	}

	/// <summary>
	/// Always loads firstScene; SelectLevelButton instead takes the scene name from the button's
	/// argument.
	/// </summary>
	public void StartButton ()
	{
		SoundManager.Botao ();
		LoadingScreen.CarregarCenaDiferente (firstScene);
	}

	public void SelectLevelButton (string whichLevel){
		SoundManager.Botao ();
		LoadingScreen.CarregarCenaDiferente (whichLevel);
	}
}
