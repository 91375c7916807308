using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadingScreen
{
	//Carrega a cena; o jogo volta a correr, mesmo se foi pausado no menu.
	public static void CarregarCenaDiferente (string cena)
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene (cena);
	}
}
