/*
 * Drives a second grid character from a copy of the main GameManager program, started by
 * GameManager.StartRunningActions. It applies the same move, turn and activate rules on the same
 * MapManager. Each cell it enters becomes an obstacle, or an interactable object when that cell is
 * interactableDestiny, and the cell it leaves is cleaned. Its chain continues through
 * ActionFinished2 and ends silently in idle, with no popups, sounds or panel updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManagerPlayer2 : MonoBehaviour {

    /// <summary>
    /// This component moves this character, not map.player; its posX, posY and lookDirection are
    /// read and changed here.
    /// </summary>
    public Player player;
    /// <summary>
    /// Grid cell that becomes interactableObject when this character enters it. Components are
    /// truncated to int before comparing, so x = 2.9 matches column 2.
    /// </summary>
    public Vector2 interactableDestiny;
    public MapManager map;
    
    private int currentAction;
    private int currentFunctionAction;
    private int errorAction;

    [HideInInspector]public MainAction[] actionsToRun;
    [HideInInspector] public MainAction[] function1;
    [HideInInspector] public MainAction[] function2;

    // Use this for initialization
    void Start () {
        // Same sizes and empty slots as GameManager. LoadAllActions overwrites these slots, so it
        // needs this Start to have run first.
        actionsToRun = new MainAction[10];
        for (int i = 0; i < actionsToRun.Length; i++)
        {
            actionsToRun[i] = new MainAction();
        }
        function1 = new MainAction[5];
        for (int i = 0; i < function1.Length; i++)
        {
            function1[i] = new MainAction();
        }
        function2 = new MainAction[5];
        for (int i = 0; i < function2.Length; i++)
        {
            function2[i] = new MainAction();
        }

        errorAction = -1;
        currentAction = 0;
    }

    /// <summary>
    /// Copies type, repeat count and programmed flag into this component's own MainAction objects,
    /// so decrementing here leaves the main program's counters untouched. forValueMax is set to the
    /// copied count. Only the main list is copied; function1 and function2 keep their empty slots.
    /// </summary>
    public void LoadAllActions()
    {
        for(int i = 0; i < actionsToRun.Length; i++)
        {
            actionsToRun[i].type = GameManager.Instance.actionsToRun[i].type;
            actionsToRun[i].forValue = GameManager.Instance.actionsToRun[i].forValue;
            actionsToRun[i].forValueMax = actionsToRun[i].forValue;
            actionsToRun[i].wasProgrammed = GameManager.Instance.actionsToRun[i].wasProgrammed;
        }
    }

    /// <summary>
    /// Same step rules as GameManager.RunCurrentAction, but without the wasProgrammed check or the
    /// panel highlight. For function1, function2 and nothing no case matches, so no tween starts
    /// and this character's chain stops.
    /// </summary>
    public void RunCurrentAction()
    {
        switch (actionsToRun[currentAction].type)
        {
            case MainAction.MainActionType.moveForward:
                int tempX = player.posX;
                int tempY = player.posY;
                switch (player.lookDirection)
                {
                    case Player.PlayerLookDirection.down:
                        if (player.posY - 1 < 0)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempY = player.posY - 1;
                        }
                        break;
                    case Player.PlayerLookDirection.left:
                        if (player.posX - 1 < 0)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempX = player.posX - 1;
                        }
                        break;
                    case Player.PlayerLookDirection.right:
                        if (player.posX + 1 > map.width - 1)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempX = player.posX + 1;
                        }
                        break;
                    case Player.PlayerLookDirection.up:
                        if (player.posY + 1 > map.height - 1)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempY = player.posY + 1;
                        }
                        break;
                }

                // Any non-clean tile blocks this character, including the main character's cell.
                if (map.GetTile(tempX, tempY).content != MapManagerTile.TileContent.clean)
                {
                    ErrorFound();
                    return;
                }
                else
                {
                    // The vacated cell becomes clean. The entered cell is marked obstacle rather
                    // than player, so the main character cannot walk into it; at
                    // interactableDestiny it is marked interactableObject instead, so the main
                    // character's activate can succeed there.
                    map.GetTile(player.posX, player.posY).content = MapManagerTile.TileContent.clean;
                    if( tempX== (int)interactableDestiny.x && tempY== (int)interactableDestiny.y)
                    {
                        map.GetTile(tempX, tempY).content = MapManagerTile.TileContent.interactableObject;
                    }
                    else
                    {
                        map.GetTile(tempX, tempY).content = MapManagerTile.TileContent.obstacle;
                    }
                    player.posX = tempX;
                    player.posY = tempY;
                    player.GetComponentInChildren<Animator>().SetTrigger("walk");
                    // iTween calls ActionFinished2 by name after the one-second move.
                    iTween.MoveTo(player.gameObject, iTween.Hash("time", 1f, "x", tempX, "z", tempY, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished2"));
                }

                break;
            case MainAction.MainActionType.turnLeft:
                switch (player.lookDirection)
                {
                    case Player.PlayerLookDirection.down:
                        player.lookDirection = Player.PlayerLookDirection.right;
                        break;
                    case Player.PlayerLookDirection.left:
                        player.lookDirection = Player.PlayerLookDirection.down;
                        break;
                    case Player.PlayerLookDirection.right:
                        player.lookDirection = Player.PlayerLookDirection.up;
                        break;
                    case Player.PlayerLookDirection.up:
                        player.lookDirection = Player.PlayerLookDirection.left;
                        break;
                }
                iTween.RotateAdd(player.gameObject, iTween.Hash("time", 1f, "y", -90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished2"));
                break;
            case MainAction.MainActionType.turnRight:
                switch (player.lookDirection)
                {
                    case Player.PlayerLookDirection.down:
                        player.lookDirection = Player.PlayerLookDirection.left;
                        break;
                    case Player.PlayerLookDirection.left:
                        player.lookDirection = Player.PlayerLookDirection.up;
                        break;
                    case Player.PlayerLookDirection.right:
                        player.lookDirection = Player.PlayerLookDirection.down;
                        break;
                    case Player.PlayerLookDirection.up:
                        player.lookDirection = Player.PlayerLookDirection.right;
                        break;
                }
                iTween.RotateAdd(player.gameObject, iTween.Hash("time", 1f, "y", 90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished2"));
                break;
            case MainAction.MainActionType.activate:
                tempX = player.posX;
                tempY = player.posY;
                switch (player.lookDirection)
                {
                    case Player.PlayerLookDirection.down:
                        if (player.posY - 1 < 0)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempY = player.posY - 1;
                        }
                        break;
                    case Player.PlayerLookDirection.left:
                        if (player.posX - 1 < 0)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempX = player.posX - 1;
                        }
                        break;
                    case Player.PlayerLookDirection.right:
                        if (player.posX + 1 > map.width - 1)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempX = player.posX + 1;
                        }
                        break;
                    case Player.PlayerLookDirection.up:
                        if (player.posY + 1 > map.height - 1)
                        {
                            errorAction = currentAction;
                            ErrorFound();
                            return;
                        }
                        else
                        {
                            tempY = player.posY + 1;
                        }
                        break;
                }
                // The facing cell is checked after a two-second wait, as for the main character.
                StartCoroutine(PlayerActivate(map.GetTile(tempX, tempY)));
                break;
        }
    }

    IEnumerator PlayerActivate(MapManagerTile tileTemp)
    {
        player.GetComponentInChildren<Animator>().SetTrigger("acting");
        yield return new WaitForSeconds(2f);
        // Reaching an interactable tile only returns this character to idle; its chain ends here.
        if (tileTemp.content == MapManagerTile.TileContent.interactableObject)
        {
            player.GetComponentInChildren<Animator>().SetTrigger("idle");
            yield return new WaitForSeconds(.1f);
        }
        else
        {
            // Any other content continues the program before the idle trigger is set.
            ActionFinished2();
            player.GetComponentInChildren<Animator>().SetTrigger("idle");
            yield return new WaitForSeconds(.1f);
        }
        yield return null;
    }

    /// <summary>
    /// Same repeat-and-advance rule as GameManager.ActionFinished, without updating the running
    /// panel. Running off the list only idles this character.
    /// </summary>
    void ActionFinished2()
    {
        actionsToRun[currentAction].forValue--;
        if (actionsToRun[currentAction].forValue == 0)
        {
            currentAction++;
        }

        if (currentAction < actionsToRun.Length && actionsToRun[currentAction].wasProgrammed)
        {
            RunCurrentAction();
        }
        else
        {
            FinishedWithoutReachingObjective();
        }
    }

    void RunCurrentFunction1Action()
    {
        
    }

    void Function1ActionFinished()
    {
        
    }

    void RunCurrentFunction2Action()
    {
        
    }

    void Function2ActionFinished()
    {
        
    }

    /// <summary>
    /// Resets only the animation; no popup or sound is shown for this character, and its chain
    /// stops.
    /// </summary>
    void ErrorFound()
    {
        player.GetComponentInChildren<Animator>().Play("idle");
        player.GetComponentInChildren<Animator>().SetTrigger("idle");
    }

    /// <summary>
    /// Out of programmed slots: the character returns to idle and no further action runs.
    /// </summary>
    void FinishedWithoutReachingObjective()
    {
        player.GetComponentInChildren<Animator>().Play("idle");
        player.GetComponentInChildren<Animator>().Play("idle");
        player.GetComponentInChildren<Animator>().SetTrigger("idle");
    }

}
