using UnityEngine;

//Base de todas as telas: a tela aparece quando seu GameObject esta ativo.
//GameManager ativa todas as telas para que acordem; cada uma volta ao estado que a cena lhe deu (isOn).
public class MenuScreensManager : MonoBehaviour
{
	public bool isOn;

	void Awake ()
	{
		gameObject.SetActive (isOn);
	}

	public void On ()
	{
		isOn = true;
		gameObject.SetActive (true);
	}

	public void Off ()
	{
		isOn = false;
		gameObject.SetActive (false);
	}
}
