/*
 * Plays background music and button or other effects through one AudioSource; its static methods
 * reach the last woken SoundManager through a static field, so they need one to have woken first.
 * Awake loads the saved quality, music and effect choices only when AlgoSalvo is 1, then starts
 * the music if it is on; effects are dropped while sfxOn is false.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip botao;
	public bool musicaDeFundoOn = true;
	public bool sfxOn = true;

	AudioSource fonte;

	private static SoundManager instance;
	public static SoundManager Instance {
		get {
			return instance;
		}
	}

	//Aplica as opcoes salvas por GUIStartMenu e GUIInGame
	void Awake ()
	{
		instance = this;
		fonte = GetComponent<AudioSource> ();
		if (PlayerPrefs.GetInt ("AlgoSalvo") == 1) {
			QualitySettings.SetQualityLevel (PlayerPrefs.GetInt ("Qualidade"));
			musicaDeFundoOn = PlayerPrefs.GetInt ("MusicaDeFundo") == 1;
			sfxOn = PlayerPrefs.GetInt ("SFX") == 1;
		}
		if (musicaDeFundoOn)
			fonte.Play ();
	}

	public static void Botao ()
	{
		Som (instance.botao);
	}

	public static void Som (AudioClip clip)
	{
		Som (clip, 1f);
	}

	public static void Som (AudioClip clip, float volume)
	{
		if (instance.sfxOn)
			instance.fonte.PlayOneShot (clip, volume);
	}

	public static void DesligarSFX ()
	{
		instance.sfxOn = false;
	}

	public static void LigarSFX ()
	{
		instance.sfxOn = true;
	}

	public static void MusicaFundoDesligar ()
	{
		instance.musicaDeFundoOn = false;
		instance.fonte.Stop ();
	}

	public static void MusicaFundoLigar ()
	{
		instance.musicaDeFundoOn = true;
		instance.fonte.Play ();
	}
}
