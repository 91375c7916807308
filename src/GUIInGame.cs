/*
 * In-game overlay with three states: 0 shows a Menu button, 10 a pause menu and 20 an options
 * screen. Opening the menu sets Time.timeScale to 0 and Back sets it to 1; the GUIBase fade
 * ignores time scale, so it still plays while paused. Options toggles sound and quality through
 * SoundManager and QualitySettings, and SalvarOpcoes writes each change to PlayerPrefs.
 */
using UnityEngine;

public class GUIInGame : GUIBase
{

    /// <summary>
    /// Scene name that "Back to Menu" passes to LoadingScreen.
    /// </summary>
    public string startMenuScene = string.Empty;

    public Texture2D activeBackground; //background do menu geral
    /// <summary>
    /// Set in Update: true whenever the state is anything other than 0.
    /// </summary>
    bool menuAtivado;


    private static GUIInGame instance;
    /// <summary>
    /// Set by this class's own Awake, separately from GUIBase.Instance.
    /// </summary>
    public static GUIInGame Instance
    {
        get
        {
            return instance;
        }
    }

    #region Metodos principais

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        if (posicaoMenuAtual != 0)
        {
            menuAtivado = true; return;
        }
        menuAtivado = false;
    }


    #endregion

    #region GUI method

    /// <summary>
    /// Draw order matters here. GUI.enabled is false during a dialog so the HUD and menus cannot be
    /// clicked, and it is reset before DialogoMostrar so the dialog's buttons still work.
    /// </summary>
    void OnGUI() //Padrao OnGUI
    {
        try
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, this.guiAlpha);
            if (dialogoMostrar) //Caso o Dialogo Esteja ativo
            {
                GUI.enabled = false;
            }
            HUD();
            MaquinaDeEstados();
            GUI.enabled = true;
            DialogoMostrar(); //Mostra Dialog
        }
        catch
        {
            // Any exception while drawing becomes an OK-only dialog with no method. While that
            // dialog is open, DialogoConstrucao ignores further errors.
            DialogoConstrucao("Erro", "Erro GUI", "Ok", string.Empty, string.Empty, 0.0f);
        }
    }

    #endregion

    #region Maquina de estados para mudar as funcoes em janelas

    /// <summary>
    /// State values other than 0, 10 and 20 draw nothing.
    /// </summary>
    void MaquinaDeEstados()
    {
        switch (posicaoMenuAtual)
        {
            case 0: //Posicao para padrao no jogo no In-Game
                PosicaoPadrao();
                break;
            case 10:
                PosicaoDentroMenu();
                break;
            case 20:
                PosicaoOpcoes();
                break;
        }
    }



    #endregion
    //================================================ Posicoes

    void PosicaoPadrao()
    {
        // Escape is checked on every platform here, not only on Android.
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(5), Utils.W(100), Utils.H(36)), "Menu", Utils.skinEspecial.button)
            || Input.GetKeyDown(KeyCode.Escape))
        {
            if (podeClicar)
            {
                // The game is paused before the fade, which still runs because it ignores time
                // scale.
                Time.timeScale = 0.0f;
                SoundManager.Botao();
                FadeGUI(10);
            }
        }
    }

    void PosicaoDentroMenu() //DO MENU QUANDO CLICA NO BOTAO MENU
    {
        if (activeBackground != null)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), activeBackground);
        }

        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(5), Utils.W(150), Utils.H(50)), "Back", Utils.skinEspecial.button)
            && podeClicar)
        {
            // Time is restored before fading back to state 0.
            Time.timeScale = 1.0f;
            SoundManager.Botao();
            FadeGUI(0); // volta pra menu POSIÇÃO 0
        }
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(60), Utils.W(150), Utils.H(50)), "Options", Utils.skinEspecial.button)
            && podeClicar)
        {
            SoundManager.Botao();
            // Options is entered directly, without a fade or a click lock.
            posicaoMenuAtual = 20; // menu Opcoes
        }
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(115), Utils.W(150), Utils.H(50)), "Restart", Utils.skinEspecial.button)
            && podeClicar)
        {
            SoundManager.Botao();
            // Reloads the current scene by its name.
            LoadingScreen.CarregarCenaDiferente(Application.loadedLevelName);
        }
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(170), Utils.W(150), Utils.H(50)), "Back to Menu", Utils.skinEspecial.button)
            && podeClicar)
        {
            SoundManager.Botao();
            LoadingScreen.CarregarCenaDiferente(startMenuScene); //Carrega cena
        }
    }

    void PosicaoOpcoes()
    {
        if (GUI.Button(Utils.Rect(Utils.W(5), Utils.H(5), Utils.W(200), Utils.H(50)), "Back", Utils.skinEspecial.button)
            && podeClicar)
        {
            SoundManager.Botao();
            posicaoMenuAtual = 10;
        }

        string descMusica = string.Empty;
        string descSFX = string.Empty;
        // Labels come from the current SoundManager flags, so after a toggle the new text appears
        // on the next frame.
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

        Rect pos = Utils.Rect(Utils.W(5), Utils.H(225), Utils.W(250), Utils.H(80));
        // GetQualityLevel is used as an index into QualitySettings.names to show the current
        // level's name.
        GUI.Box(pos, "Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()], Utils.skinEspecial.box);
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

    void SalvarOpcoes()
    {
        // AlgoSalvo is set to 1 to flag that options were saved; the on/off settings are stored as
        // 1 or 0.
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
    /// Runs on every OnGUI before the state machine, even behind a dialog.
    /// </summary>
    void HUD()
    {
    }


}
