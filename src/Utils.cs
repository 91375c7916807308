using UnityEngine;

// Layout do IMGUI: os menus sao feitos para 800 x 450 e escalados para a tela, com margens (letterbox).
public static class Utils
{
    const float larguraBase = 800f;
    const float alturaBase = 450f;

    private static GUISkin skin;

    static float Escala
    {
        get { return Mathf.Min(Screen.width / larguraBase, Screen.height / alturaBase); }
    }

    public static float screenWidth { get { return larguraBase * Escala; } }
    public static float screenHeight { get { return alturaBase * Escala; } }
    public static float widOffset { get { return (Screen.width - screenWidth) / 2; } }
    public static float heiOffset { get { return (Screen.height - screenHeight) / 2; } }

    public static float W(float largura)
    {
        return largura * Escala;
    }

    public static float H(float altura)
    {
        return altura * Escala;
    }

    public static Rect Rect(float x, float y, float largura, float altura)
    {
        return new Rect(x + widOffset, y + heiOffset, largura, altura);
    }

    // A skin do jogo: estilos padrao, com os estilos especiais que GUIBase usa (ate o 24).
    public static GUISkin skinEspecial
    {
        get
        {
            if (skin == null)
            {
                skin = new GUISkin();
                skin.customStyles = new GUIStyle[25];
                for (int i = 0; i < skin.customStyles.Length; i++)
                {
                    skin.customStyles[i] = new GUIStyle();
                }
            }
            return skin;
        }
    }
}
