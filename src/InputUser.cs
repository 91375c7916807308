/*
 * Each Awake overwrites the static Instance with the newest InputUser; enableGUI is a plain stored
 * field.
 */
using UnityEngine;

public class InputUser : MonoBehaviour
{
    public bool enableGUI;

    private static InputUser instance;
    public static InputUser Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }
}
