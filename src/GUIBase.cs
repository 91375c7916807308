/*
 * Shared base for the menu screens: it holds the current menu state number, a fade alpha and a
 * click lock, and provides a modal dialog plus back-button and fade helpers. Subclasses draw from
 * OnGUI by tinting GUI.color with guiAlpha, switching on posicaoMenuAtual and calling
 * DialogoMostrar last. FadeGUI, MudandoMenuInicio and MudandoMenuFinal form an iTween chain that
 * lowers alpha, swaps the state and raises alpha again, with podeClicar false the whole time.
 * DialogoConstrucao also clears podeClicar until the dialog closes, so menu actions that check
 * podeClicar are frozen during a dialog or a fade.
 */
using UnityEngine;
using System;
// =========================================================================
// GUIBase :: Classe Base
// =========================================================================
public class GUIBase : MonoBehaviour
{
    /// <summary>
    /// When false, FadeGUI switches menu state at once instead of fading.
    /// </summary>
    public bool usarFadeTransicao;

    /// <summary>
    /// Seconds for the fade out; the fade back in takes twice this.
    /// </summary>
    public float tempoFade = 0.3f;
    /// <summary>
    /// Alpha that subclasses apply to GUI.color; the iTween callbacks move it between 0 and 1.
    /// </summary>
    protected float guiAlpha;
    /// <summary>
    /// Lock checked before menu actions; it is cleared during fades and while a dialog is open.
    /// </summary>
    protected bool podeClicar;

    //DIALOGO
    public Texture2D dialogoFundoPreto;
    public Texture2D dialogoLoadIcon;
    /// <summary>
    /// True while a dialog is open; DialogoConstrucao ignores new requests until it is cleared.
    /// </summary>
    protected bool dialogoMostrar;
    protected bool estaMostrandoDialogo;
    protected string dialogoTitle;
    protected string dialogoText;
    protected string dialogoOk;
    protected string dialogoNeg;
    /// <summary>
    /// Method name sent with SendMessage when OK is pressed or the timeout fires; an empty string
    /// means no action.
    /// </summary>
    protected string dialogoMetodo;
    /// <summary>
    /// Seconds before DialogoTimeout fires; 0 means the dialog never times out.
    /// </summary>
    protected float dialogoTime;
    protected float dialogoAnguloRot; //para rodar icone

    [HideInInspector]
    public int posicaoMenuAtual;// guarda em que estado da maquina de estatos estar?

    //Instancia acesso signleton

    private static GUIBase instance; // a nossa variavel para instancia

    /// <summary>
    /// Returns the component whose Awake ran most recently, or null before any has run.
    /// </summary>
    public static GUIBase Instance
    {
        get
        {
            return instance;
        }
    }

    #region Metodos principais online offline

    //Inicilaziar
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        guiAlpha = 1.0f;
        posicaoMenuAtual = 0;
        podeClicar = true;
    }

    #endregion

    #region Dialogo Metodos

    /// <summary>
    /// Opens a dialog and locks clicks. If both botOK and botNeg are empty, a spinning load icon is
    /// shown instead of buttons. Example: with timeToShow 5, DialogoTimeout is scheduled to run
    /// after 5 s; it closes the dialog and then runs metodoAChamar as if OK had been pressed.
    /// </summary>
    public void DialogoConstrucao(string title, string text, string botOK, string botNeg, string metodoAChamar, float timeToShow)
    {
        if (dialogoMostrar)
        {
            return;
        }
        dialogoMostrar = true;
        podeClicar = false;
        dialogoTitle = title;
        dialogoText = text;
        dialogoOk = botOK;
        dialogoNeg = botNeg;
        dialogoMetodo = metodoAChamar;
        dialogoTime = timeToShow;
        if (dialogoTime != 0.0f)
        {
            Invoke("DialogoTimeout", dialogoTime);
        }
    }
    //cancelar o dialoblo, assim ele nao executa o comando do botao
    public void DialogoCancelar()
    {
        // Removing the pending timeout stops a dialog that was closed by a button from firing its
        // method later.
        CancelInvoke("DialogoTimeout");
        CancelInvoke("DialogoCancelar");
        dialogoMostrar = false;
        podeClicar = true;
    }
    //Metodo para chamar quando der timeout
    protected void DialogoTimeout()
    {
        CancelInvoke("DialogoCancelar");
        // The dialog is closed before the method is sent, so that method sees podeClicar true and
        // can open a new dialog.
        DialogoCancelar();
        if (dialogoMetodo != string.Empty)
        {
            gameObject.SendMessage(dialogoMetodo);
        }
    }
    //Metodo para mostrar o dialogo
    protected void DialogoMostrar()
    {
        // Called on every OnGUI; it draws nothing unless a dialog is open.
        if (!dialogoMostrar)
        {
            return;
        }
        //Fundo fora do dialogo preto
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), dialogoFundoPreto);
        //Caixa do dialogo
        Utils.skinEspecial.box.fontSize = (Int32)Utils.H(24f + 4);
        Utils.skinEspecial.customStyles[20].fontSize = (Int32)Utils.H(12f + 4);
        GUI.Box(Utils.Rect(Utils.screenWidth / 2 - Utils.W(150), Utils.screenHeight / 2 - Utils.H(150), Utils.W(300), Utils.H(300)),
            string.Empty, Utils.skinEspecial.customStyles[24]);
        if (dialogoText != string.Empty)
        {
            Utils.skinEspecial.label.fontSize = (Int32)Utils.H(20f);
            GUI.Label(Utils.Rect(Utils.screenWidth / 2 - Utils.W(130), Utils.screenHeight / 2 - Utils.H(90), Utils.W(260), Utils.H(200)), dialogoText, Utils.skinEspecial.customStyles[23]);
        }

        //Botao Ok
        if (dialogoOk != string.Empty && dialogoNeg != string.Empty)
        {
            if (GUI.Button(Utils.Rect(Utils.screenWidth / 2 - Utils.W(140), Utils.screenHeight / 2 + Utils.H(80), Utils.W(135), Utils.H(60)), dialogoNeg, Utils.skinEspecial.customStyles[20]))
            {
                SoundManager.Botao();
                CancelInvoke("DialogoCancelar");
                DialogoCancelar();
            }
            if (GUI.Button(Utils.Rect(Utils.screenWidth / 2 + Utils.W(5), Utils.screenHeight / 2 + Utils.H(80), Utils.W(135), Utils.H(60)), dialogoOk, Utils.skinEspecial.customStyles[20]) )
            {
                SoundManager.Botao();
                CancelInvoke("DialogoCancelar");
                DialogoCancelar();
                if (dialogoMetodo != string.Empty)
                {
                    gameObject.SendMessage(dialogoMetodo);
                }
            }
        }
        else if (dialogoOk != string.Empty)
        {
            if (GUI.Button(Utils.Rect(Utils.screenWidth / 2 - Utils.W(140), Utils.screenHeight / 2 + Utils.H(80), Utils.W(280), Utils.H(60)), dialogoOk, Utils.skinEspecial.customStyles[20]))
            {
                SoundManager.Botao();
                CancelInvoke("DialogoCancelar");
                DialogoCancelar();
                if (dialogoMetodo != string.Empty)
                {
                    gameObject.SendMessage(dialogoMetodo);
                }
            }
        }
        else
        {
            dialogoAnguloRot += 150.0f * Time.deltaTime;
            GUIUtility.RotateAroundPivot(dialogoAnguloRot, new Vector2(Utils.screenWidth / 2 - Utils.W(105) + Utils.widOffset, Utils.screenHeight / 2 + Utils.H(105) + Utils.heiOffset));
            GUI.DrawTexture(Utils.Rect(Utils.screenWidth / 2 - Utils.W(140), Utils.screenHeight / 2 + Utils.H(70), Utils.H(70), Utils.H(70)), dialogoLoadIcon);
            // Rotating back by the same angle undoes the change to the GUI matrix, so later GUI is
            // drawn upright.
            GUIUtility.RotateAroundPivot(-dialogoAnguloRot, new Vector2(Utils.screenWidth / 2 - Utils.W(105) + Utils.widOffset, Utils.screenHeight / 2 + Utils.H(105) + Utils.heiOffset));
        }



    }

    #endregion

    #region Sair do Jogo

    /// <summary>
    /// Draws the Back button on every call. It returns true when the button is clicked or when
    /// Escape is pressed this frame on Android, but only while podeClicar is set.
    /// </summary>
    protected bool BotaoVoltarPadrao()
    {
        if (GUI.Button(Utils.Rect(Utils.screenWidth - Utils.W(130), Utils.screenHeight - Utils.H(50), Utils.H(120), Utils.H(40)), "Back", Utils.skinEspecial.button) //Voltar botao
            || (UnityEngine.Application.platform == RuntimePlatform.Android &&  Input.GetKeyDown(KeyCode.Escape))      // Android
            )
        {
            if (podeClicar)
            {
                return true;
            }
        }
        return false;
    }

    protected void SairDoAplicativo()
    {
        Application.Quit();
    }
    /// <summary>
    /// Plays the click sound and moves to posicao through FadeGUI. The skin's button font size is
    /// saved and restored so other buttons keep their size. Callers use the return value to run
    /// cleanup on the frame they leave.
    /// </summary>
    protected bool Voltar(int posicao) //voltar generico do botao voltar
    {
        bool result = BotaoVoltarPadrao();
        int tamanhoFonte = Utils.skinEspecial.button.fontSize;
        Utils.skinEspecial.button.fontSize = (Int32)Utils.H(18f);
        if (result)
        {
            SoundManager.Botao();
            FadeGUI(posicao);
        }
        Utils.skinEspecial.button.fontSize = tamanhoFonte;
        return result;
    }
    #endregion

    #region Metodos para mudar o alpha da pra mudar de menu

    /// <summary>
    /// With usarFadeTransicao off, the state changes immediately. Otherwise clicks lock and alpha
    /// tweens from 1 to 0, and MudandoMenuInicio then applies the new state. Example: tempoFade 0.3
    /// gives 0.3 s out and 0.6 s back in, about 0.9 s with clicks locked. ignoretimescale lets the
    /// fade run while Time.timeScale is 0.
    /// </summary>
    protected void FadeGUI(int novaPosicaoMenu)
    {
        if (!usarFadeTransicao && podeClicar)
        {
            posicaoMenuAtual = novaPosicaoMenu;
            return;
        }
        // Ignored while a fade or a dialog holds the lock.
        if (!podeClicar)
        {
            return;
        }
        podeClicar = false;
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", tempoFade, "easetype", iTween.EaseType.linear,
            "onupdate", "MudandoAlphaDown", "oncompletetarget", gameObject, "oncomplete", "MudandoMenuInicio", "oncompleteparams", novaPosicaoMenu, "ignoretimescale", true));
    }

    void MudandoAlphaDown(float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }

    void MudandoAlphaUp(float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }

    /// <summary>
    /// iTween calls this when the fade out ends, passing the value from oncompleteparams. The state
    /// switches while alpha is 0, so the change is hidden.
    /// </summary>
    void MudandoMenuInicio(int novaPosicaoMenu)
    {
        posicaoMenuAtual = novaPosicaoMenu;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 2 * tempoFade, "easetype", iTween.EaseType.linear,
            "onupdate", "MudandoAlphaUp", "oncompletetarget", gameObject, "oncomplete", "MudandoMenuFinal", "ignoretimescale", true));
    }

    /// <summary>
    /// Last step of the fade chain; it unlocks clicks.
    /// </summary>
    void MudandoMenuFinal()
    {
        podeClicar = true;
    }
    #endregion
}
