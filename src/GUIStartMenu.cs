/*
 * Title-screen menu, configured from the inspector through serializable settings classes. OnGUI
 * tints the GUI, disables it under a dialog, runs the state machine and then draws the dialog. The
 * states are 0 title, 100 options, 110 input manager and 200 credits, and each sub-screen draws
 * its content and then a Back button through Voltar. Option changes go to the same PlayerPrefs
 * keys as GUIInGame.SalvarOpcoes, so both screens share one set of settings.
 */
using UnityEngine;

/// <summary>
/// Inspector settings for the Start button; TelaInicial reads its sceneToLoad.
/// </summary>
[System.Serializable]
public class GUIStartMenuStartButton
{
    public bool simpleSceneLoad; //Nao mostra outra janela, apenas uma cena aperta e esta carrega
    public GUIStartMenuEachStage[] stages;
    public string sceneToLoad = string.Empty;
}

/// <summary>
/// One stage entry, with an image, a label and a scene.
/// </summary>
[System.Serializable]
public class GUIStartMenuEachStage
{
    public Texture2D image;
    public string name = string.Empty;
    public string sceneToLoad = string.Empty;
}

/// <summary>
/// Inspector settings for the options screen.
/// </summary>
[System.Serializable]
public class GUIStartMenuOptions
{
    public float tempoDetectKey = 4.0f; //tempo que ele espera depois de OK
    public bool isDetectingKey;
    public bool showInputManager;
    public bool showSFX;
    public bool showMusic;
    public bool showQuality;
}



public class GUIStartMenu : GUIBase
{
    public bool showOptions;
    public bool showLogo;
    public bool showCredits;


    public GUIStartMenuStartButton startButton;
    public GUIStartMenuOptions optionsButton;

    #region GUI method

    void OnGUI()
    {
        try
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, this.guiAlpha);
            if (dialogoMostrar)
            {
                GUI.enabled = false;
            }
            MaquinaDeEstados();
            GUI.enabled = true;
            DialogoMostrar(); //Mostra Dialog
        }
        catch
        {
            // Any drawing error becomes an OK-only dialog with no action.
            DialogoConstrucao("Erro", "Erro GUI", "Ok", string.Empty, string.Empty, 0.0f);
        }
    }

    #endregion

    #region Maquina de estados para mudar as funcoes em janelas

    void MaquinaDeEstados()
    {
        switch (posicaoMenuAtual)
        {
            case 0:
                TelaInicial();
                break;
            case 100://options
                Options();
                // Back returns to the title screen through a fade.
                Voltar(0);
                break;
            case 110: //input manager
                OptionsInput();
                // Voltar returns true only on the frame Back is accepted, so the InputUser GUI is
                // switched off once, on leaving.
                if (Voltar(100))
                {
                    InputUser.Instance.enableGUI = false; //desativa o GUI
                }
                break;
            case 200: //creditos
                Credits();
                Voltar(0);
                break;
        }
    }


    //================================================ Posicoes
    void TelaInicial() //Start
    {
        if (GUI.Button(Utils.Rect(Utils.W(325), Utils.H(155), Utils.W(150), Utils.H(40)), "Start", Utils.skinEspecial.button)
            && podeClicar)
        {
            // With an empty scene name, Start only plays the sound. Otherwise clicks are locked
            // before loading so the load cannot start twice.
            if (startButton.sceneToLoad != string.Empty)
            {
                podeClicar = false;
                LoadingScreen.CarregarCenaDiferente(startButton.sceneToLoad);
            }            
            SoundManager.Botao();
        }

        if (GUI.Button(Utils.Rect(Utils.W(325), Utils.H(205), Utils.W(150), Utils.H(40)), "Options", Utils.skinEspecial.button)
            && podeClicar)
        {
            FadeGUI(100);
            SoundManager.Botao();
        }

        if (GUI.Button(Utils.Rect(Utils.W(325), Utils.H(255), Utils.W(150), Utils.H(40)), "Credits", Utils.skinEspecial.button)
            && podeClicar)
        {
            FadeGUI(200);
            SoundManager.Botao();
        }

        // Example: on Android, Escape opens a confirm dialog with a 5 s timeout. "Sim", or no
        // answer within 5 s, sends SairDoAplicativo and quits the app, while "Não" cancels the
        // timeout. The podeClicar check stops another Escape press from opening a second dialog.
        if (UnityEngine.Application.platform == RuntimePlatform.Android && podeClicar && Input.GetKeyDown(KeyCode.Escape) )  
        {
            DialogoConstrucao("Alerta!", "Deseja sair do aplicativo?",  "Sim", "Não", "SairDoAplicativo", 5.0f);
        }
    }

    void Options()
    {
        string descMusica = string.Empty;
        string descSFX = string.Empty;
        if (SoundManager.Instance.musicaDeFundoOn)
        {
            descMusica = "Music: On";
        }
        else
        {
            descMusica = "Music: Off";
        }
        if (SoundManager.Instance.sfxOn)
        {
            descSFX = "Sound SFX: On";
        }
        else
        {
            descSFX = "Sound SFX: Off";
        }

        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(60), Utils.W(200), Utils.H(50)), descSFX, Utils.skinEspecial.button))
        {
            SoundManager.Botao();
            if (SoundManager.Instance.sfxOn)
            {
                SoundManager.DesligarSFX();
            }
            else
            {
                SoundManager.LigarSFX();
            }
            SalvarOpcoes();
        }

        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(115), Utils.W(200), Utils.H(50)), descMusica, Utils.skinEspecial.button))
        {
            SoundManager.Botao();
            if (SoundManager.Instance.musicaDeFundoOn)
            {
                SoundManager.MusicaFundoDesligar();
            }
            else
            {
                SoundManager.MusicaFundoLigar();
            }
            SalvarOpcoes();
        }
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(170), Utils.W(200), Utils.H(50)), "Input Manager", Utils.skinEspecial.button))
        {
            SoundManager.Botao();
            // The InputUser GUI is enabled before the fade so it is active on state 110; Back from
            // that state disables it.
            InputUser.Instance.enableGUI = true; //ativa o InputManager
            FadeGUI(110);
        }

        Rect pos = Utils.Rect(Utils.W(5), Utils.H(225), Utils.W(250), Utils.H(80));
        GUI.Box(pos, "Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()], Utils.skinEspecial.box);
        // These quality buttons work the same way as on the in-game options screen.
        if (GUI.Button(Utils.Rect(Utils.W(22), Utils.H(253), Utils.W(100), Utils.H(40)), "Decrease", Utils.skinEspecial.button))
        {
            SoundManager.Botao();
            QualitySettings.DecreaseLevel();
            SalvarOpcoes();
        }
        if (GUI.Button(Utils.Rect(Utils.W(142), Utils.H(253), Utils.W(100), Utils.H(40)), "Increase", Utils.skinEspecial.button))
        {
            SoundManager.Botao();
            QualitySettings.IncreaseLevel();
            SalvarOpcoes();
        }
    }

    /// <summary>
    /// Draws nothing, so in state 110 this class draws only the Back button.
    /// </summary>
    void OptionsInput()
    { 
    }
    void SalvarOpcoes()
    {
        PlayerPrefs.SetInt("AlgoSalvo", 1);
        PlayerPrefs.SetInt("Qualidade", QualitySettings.GetQualityLevel());
        if (SoundManager.Instance.musicaDeFundoOn)
        {
            PlayerPrefs.SetInt("MusicaDeFundo", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicaDeFundo", 0);
        }
        if (SoundManager.Instance.sfxOn)
        {
            PlayerPrefs.SetInt("SFX", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SFX", 0);
        }
    }
    /// <summary>
    /// Draws nothing, so in state 200 only Back is drawn.
    /// </summary>
    void Credits()
    {
    }



    #endregion



}
