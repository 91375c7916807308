/*
 * Holds a robot's grid cell and facing as plain data, with no behaviour.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum PlayerLookDirection { up, down, left, right }

    public int posX;
    public int posY;
    public PlayerLookDirection lookDirection;
}
