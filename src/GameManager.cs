/*
 * Executes a player-built program of ten main action slots and two five-slot function lists
 * against a grid character. Each action starts an iTween tween or a coroutine. Its completion
 * callback decrements the slot's repeat counter and then repeats the slot, advances, or returns
 * from a function, so execution is a chain of callbacks rather than a loop. An accepted move
 * updates the map grid at once, before the animation plays. Off-grid steps, blocked tiles and an
 * unprogrammed first slot end the run through ErrorFound; running past the last programmed slot
 * ends it through FinishedWithoutReachingObjective; activating an interactable tile shows the
 * success popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One program slot. It counts as empty until wasProgrammed is set. forValue is the live repeat
/// counter that completion callbacks decrement, and execution moves to the next slot when it
/// reaches zero.
/// </summary>
[System.Serializable]
public class MainAction
{
    /// <summary>
    /// Slot kinds. In the main list, function1 and function2 hand control to the function lists.
    /// nothing is the type of every freshly allocated slot.
    /// </summary>
    [System.Serializable]
    public enum MainActionType
    {
        moveForward,
        turnLeft,
        turnRight,
        activate,
        function1,
        function2,
        nothing
    }

    /// <summary>
    /// Define a ação a ser tomada pelo personagem.
    /// moveFowrward = ir à frente de acordo com sua direção.
    /// turnLeft = virar à esquerda.
    /// turnRight = virar à direita.
    /// activate = ativar o objeto à frente do personagem.
    /// function1 = rolar executar as ações da função 1.
    /// function2 = rolar executar as ações da função 2.
    /// nothing = nenhuma ação programada.(PADRÃO)
    /// </summary>
    public MainActionType type = MainActionType.nothing;
    /// <summary>
    /// Define a quantidade de vezes que a função será executada de acordo com ForValueMax.
    /// ForValueMax = Quantidade máxima de vezes que a função irá repetir antes de passar pra próxima ação.
    /// </summary>
    public int forValue = 1;
    public int forValueMax;
    /// <summary>
    /// Reaching a slot where this is false ends execution: ActionFinished treats it as the end of
    /// the program, while RunCurrentAction and the function runners treat it as an error.
    /// </summary>
    public bool wasProgrammed = false;

}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several GameManagers awaken the last one wins.
    /// GameManagerPlayer2.LoadAllActions reads the main program through this accessor.
    /// </summary>
    private static GameManager instance; 
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    public List<MenuScreensManager> allScreens;

    /// <summary>
    /// errorSound is played by both failure endings; successSound is played when an interactable
    /// tile is activated.
    /// </summary>
    public AudioClip errorSound;
    public AudioClip successSound;

    /// <summary>
    /// Scene names handed to the popup: the active scene for restarts, nextScene on success,
    /// menuScene on every ending.
    /// </summary>
    public string menuScene;
    public string nextScene;

    /// <summary>
    /// Source of grid width and height, tile contents and the controlled player; every bounds and
    /// occupancy check reads it.
    /// </summary>
    public MapManager map;
    /// <summary>
    /// Highlights the running slot through ShowImageHideOthers and refreshes its texts through
    /// UpdateTexts after every completion.
    /// </summary>
    public RunningPanel runningPanel;
    public PopupMessages popup;
    public Tutorials lessons;


    /// <summary>
    /// Index into actionsToRun of the slot being executed; it advances only when that slot's repeat
    /// counter reaches zero.
    /// </summary>
    private int currentAction;
    /// <summary>
    /// Index into whichever function list is running. function1 and function2 share it, and it is
    /// reset to 0 each time a function slot in the main list starts.
    /// </summary>
    private int currentFunctionAction;
    /// <summary>
    /// Starts at -1, a value no slot index can take, and is set to currentAction when a step would
    /// leave the grid.
    /// </summary>
    private int errorAction;

    [HideInInspector]public MainAction[] actionsToRun;
    [HideInInspector]public MainAction[] function1;
    [HideInInspector]public MainAction[] function2;

    /// <summary>
    /// Unity runs every Awake in the scene before any Start, so Instance is already set when other
    /// components' Start methods run. Every screen in allScreens is also activated here.
    /// </summary>
    private void Awake()
    {
        instance = this;
        for (int i = 0; i < allScreens.Count; i++)
        {
            allScreens[i].gameObject.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Ten main slots and five per function. Each slot starts as type nothing, with forValue 1
        // and not programmed. The arrays stay null until this Start has run.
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
    /// Shows the running panel and schedules StartRunningActions two seconds later. Invoke finds
    /// the method by its name string, so renaming StartRunningActions would stop the run from
    /// starting.
    /// </summary>
    public void LoadAllImages()
    {
        runningPanel.LoadImages();
        runningPanel.On();

        Invoke("StartRunningActions", 2f);
    }

    /// <summary>
    /// Starts the main character first, then copies the main program into each second character and
    /// starts it. The copies receive unconsumed repeat counts, because a main slot's forValue is
    /// decremented only in ActionFinished, which runs after the first tween or coroutine completes.
    /// </summary>
    void StartRunningActions()
    {
        RunCurrentAction();
        // Finds every active GameManagerPlayer2. Each one runs its own callback chain alongside
        // the main one, over the same map.
        GameManagerPlayer2[] gameManagerPlayers = FindObjectsOfType<GameManagerPlayer2>();
        if (gameManagerPlayers != null)
        {
            foreach (GameManagerPlayer2 p in gameManagerPlayers)
            {
                p.LoadAllActions();
                p.RunCurrentAction();
            }
        }
    }

    /// <summary>
    /// Executes slot currentAction once. Every branch either ends the run immediately or starts an
    /// animation whose completion callback continues the chain. Calling this again before that
    /// callback fires would run two chains over the same counters.
    /// </summary>
    public void RunCurrentAction()
    {
        if (!actionsToRun[currentAction].wasProgrammed)
        {
            ErrorFound();
        }
        else
        {
            // Highlights the running slot in the main list. The function runners pass (false,
            // true, false) and (false, false, true) instead.
            runningPanel.ShowImageHideOthers(currentAction, true, false, false);
            switch (actionsToRun[currentAction].type)
            {
                case MainAction.MainActionType.moveForward:
                    // tempX and tempY start at the current cell and become the neighbour in the
                    // facing direction: down and left subtract 1, right and up add 1.
                    int tempX = map.player.posX;
                    int tempY = map.player.posY;
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            // A step from row 0 facing down would reach row -1, so the run ends
                            // here without anything moving.
                            if (map.player.posY - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.left:
                            if (map.player.posX - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.right:
                            // posX + 1 > width - 1 is the same as posX + 1 >= width. With width 5
                            // and posX 4, the step to column 5 is rejected.
                            if (map.player.posX + 1 > map.width - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX + 1;
                            }
                            break;
                        case Player.PlayerLookDirection.up:
                            // With height 6, a character on row 5 facing up is stopped, because 6
                            // > 5.
                            if (map.player.posY + 1 > map.height - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY + 1;
                            }
                            break;
                    }

                    // Only clean tiles can be entered. Any other content, such as obstacle,
                    // interactableObject or another character's tile, ends the run.
                    if (map.GetTile(tempX, tempY).content != MapManagerTile.TileContent.clean)
                    {
                        ErrorFound();
                        return;
                    }
                    else
                    {
                        // The grid is updated before the tween starts. The old cell is cleared
                        // using posX and posY before they are overwritten; doing the assignments
                        // first would clear the destination cell instead.
                        map.GetTile(map.player.posX, map.player.posY).content = MapManagerTile.TileContent.clean;
                        map.GetTile(tempX, tempY).content = MapManagerTile.TileContent.player;
                        map.player.posX = tempX;
                        map.player.posY = tempY;
                        map.player.GetComponentInChildren<Animator>().SetTrigger("walk");
                        // Grid column maps to world x and grid row to world z, one unit per cell.
                        // After one second iTween calls the method named by oncomplete on
                        // oncompletetarget, and that call is how the next slot runs.
                        iTween.MoveTo(map.player.gameObject, iTween.Hash("time", 1f, "x", tempX, "z", tempY, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished"));
                    }

                    break;
                case MainAction.MainActionType.turnLeft:
                    // Turning left cycles up, left, down, right, back to up. The -90 degree
                    // RotateAdd about local y keeps the model facing the new lookDirection.
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                    }
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", -90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished"));
                    break;
                case MainAction.MainActionType.turnRight:
                    // Turning right is the reverse cycle and is paired with +90 degrees.
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                    }
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", 90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "ActionFinished"));
                    break;
                case MainAction.MainActionType.activate:
                    // Activate aims at the facing neighbour with the same bounds checks as a move,
                    // but the target tile does not have to be clean.
                    tempX = map.player.posX;
                    tempY = map.player.posY;
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            if (map.player.posY - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.left:
                            if (map.player.posX - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.right:
                            if (map.player.posX + 1 > map.width - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX + 1;
                            }
                            break;
                        case Player.PlayerLookDirection.up:
                            if (map.player.posY + 1 > map.height - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY + 1;
                            }
                            break;
                    }
                    // Here the coroutine, not a tween, continues the chain once its two-second
                    // wait ends.
                    StartCoroutine(PlayerActivate(map.GetTile(tempX, tempY)));
                    break;
                case MainAction.MainActionType.function1:
                    // Restarts the shared function index and refills every function1 repeat
                    // counter from forValueMax, because earlier calls consumed them. The function
                    // returns through ActionFinished, so a main slot of type function1 with
                    // forValue 2 runs the whole function twice, with the counters refilled each
                    // time.
                    currentFunctionAction = 0;
                    for (int i = 0; i < function1.Length; i++)
                    {
                        function1[i].forValue = function1[i].forValueMax;
                    }
                    RunCurrentFunction1Action();
                    break;
                case MainAction.MainActionType.function2:
                    // Same preparation as for function1, applied to the second list; both lists
                    // use currentFunctionAction.
                    currentFunctionAction = 0;
                    for (int i = 0; i < function2.Length; i++)
                    {
                        function2[i].forValue = function2[i].forValueMax;
                    }
                    RunCurrentFunction2Action();
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the acting animation, waits two seconds, then reads the target tile's content as it is
    /// after the wait, so a second character's moves during that time count. An interactable tile
    /// ends the run with success and never calls ActionFinished, so no further slot runs. Any other
    /// content lets the program continue.
    /// </summary>
    IEnumerator PlayerActivate(MapManagerTile tileTemp)
    {
        map.player.GetComponentInChildren<Animator>().SetTrigger("acting");
        yield return new WaitForSeconds(2f);
        if (tileTemp.content == MapManagerTile.TileContent.interactableObject)
        {
            runningPanel.Off();
            lessons.On();
            // The success popup offers nextScene as the way forward, alongside menuScene.
            popup.SetInfo("Parabéns!","Você conseguiu atingir o objetivo!", "Próxima Fase", nextScene, menuScene);
            SoundManager.Som(successSound, 0.25f);
            map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
            yield return new WaitForSeconds(.1f);
        }
        else
        {
            ActionFinished();
            yield return new WaitForSeconds(.1f);
        }
        yield return null;
    }

    /// <summary>
    /// Completion callback for main slots. Example: forValue 3 becomes 2, 1, then 0 over three
    /// completions, so the slot runs three times before currentAction advances.
    /// </summary>
    void ActionFinished()
    {
        actionsToRun[currentAction].forValue--;
        if (actionsToRun[currentAction].forValue == 0)
        {
            currentAction++;
        }
        runningPanel.UpdateTexts();

        // Reaching index 10 or an unprogrammed slot ends the program without success. The length
        // test comes first, so index 10 is never read.
        if (currentAction < actionsToRun.Length && actionsToRun[currentAction].wasProgrammed)
        {
            RunCurrentAction();
        }
        else
        {
            FinishedWithoutReachingObjective();
        }
    }

    /// <summary>
    /// Function 1 counterpart of RunCurrentAction. It acts on function1[currentFunctionAction] and
    /// continues through Function1ActionFinished.
    /// </summary>
    void RunCurrentFunction1Action()
    {
        if (!function1[currentFunctionAction].wasProgrammed)
        {
            ErrorFound();
        }
        else
        {
            runningPanel.ShowImageHideOthers(currentFunctionAction, false, true, false);
            switch (function1[currentFunctionAction].type)
            {
                case MainAction.MainActionType.moveForward:
                    int tempX = map.player.posX;
                    int tempY = map.player.posY;
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            if (map.player.posY - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.left:
                            if (map.player.posX - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.right:
                            if (map.player.posX + 1 > map.width - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX + 1;
                            }
                            break;
                        case Player.PlayerLookDirection.up:
                            if (map.player.posY + 1 > map.height - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY + 1;
                            }
                            break;
                    }

                    // Function moves follow the same bounds and clean-tile rules as main-list
                    // moves.
                    if (map.GetTile(tempX, tempY).content != MapManagerTile.TileContent.clean)
                    {
                        ErrorFound();
                        return;
                    }
                    else
                    {
                        map.GetTile(map.player.posX, map.player.posY).content = MapManagerTile.TileContent.clean;
                        map.GetTile(tempX, tempY).content = MapManagerTile.TileContent.player;
                        map.player.posX = tempX;
                        map.player.posY = tempY;
                        map.player.GetComponentInChildren<Animator>().SetTrigger("walk");
                        iTween.MoveTo(map.player.gameObject, iTween.Hash("time", 1f, "x", tempX, "z", tempY, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function1ActionFinished"));
                    }

                    break;
                case MainAction.MainActionType.turnLeft:
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                    }
                    // Function turns set the idle trigger before rotating; main-list turns do not.
                    map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", -90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function1ActionFinished"));
                    break;
                case MainAction.MainActionType.turnRight:
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                    }
                    map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", 90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function1ActionFinished"));
                    break;
                case MainAction.MainActionType.activate:
                    break;
            }
        }
    }

    /// <summary>
    /// When function 1 reaches index 5 or an unprogrammed slot, control returns to ActionFinished.
    /// That consumes one repeat of the main slot that called the function.
    /// </summary>
    void Function1ActionFinished()
    {
        function1[currentFunctionAction].forValue--;
        if (function1[currentFunctionAction].forValue == 0)
        {
            currentFunctionAction++;
        }
        runningPanel.UpdateTexts();

        if (currentFunctionAction < function1.Length && function1[currentFunctionAction].wasProgrammed)
        {
            RunCurrentFunction1Action();
        }
        else
        {
            ActionFinished();
        }
    }

    /// <summary>
    /// Same as RunCurrentFunction1Action, but for function2, continuing through
    /// Function2ActionFinished.
    /// </summary>
    void RunCurrentFunction2Action()
    {
        if (!function2[currentFunctionAction].wasProgrammed)
        {
            ErrorFound();
        }
        else
        {
            runningPanel.ShowImageHideOthers(currentFunctionAction,false,false,true);
            switch (function2[currentFunctionAction].type)
            {
                case MainAction.MainActionType.moveForward:
                    int tempX = map.player.posX;
                    int tempY = map.player.posY;
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            if (map.player.posY - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.left:
                            if (map.player.posX - 1 < 0)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX - 1;
                            }
                            break;
                        case Player.PlayerLookDirection.right:
                            if (map.player.posX + 1 > map.width - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempX = map.player.posX + 1;
                            }
                            break;
                        case Player.PlayerLookDirection.up:
                            if (map.player.posY + 1 > map.height - 1)
                            {
                                errorAction = currentAction;
                                ErrorFound();
                                return;
                            }
                            else
                            {
                                tempY = map.player.posY + 1;
                            }
                            break;
                    }

                    if (map.GetTile(tempX, tempY).content != MapManagerTile.TileContent.clean)
                    {
                        ErrorFound();
                        return;
                    }
                    else
                    {
                        map.GetTile(map.player.posX, map.player.posY).content = MapManagerTile.TileContent.clean;
                        map.GetTile(tempX, tempY).content = MapManagerTile.TileContent.player;
                        map.player.posX = tempX;
                        map.player.posY = tempY;
                        map.player.GetComponentInChildren<Animator>().SetTrigger("walk");
                        iTween.MoveTo(map.player.gameObject, iTween.Hash("time", 1f, "x", tempX, "z", tempY, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function2ActionFinished"));
                    }

                    break;
                case MainAction.MainActionType.turnLeft:
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                    }
                    map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", -90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function2ActionFinished"));
                    break;
                case MainAction.MainActionType.turnRight:
                    switch (map.player.lookDirection)
                    {
                        case Player.PlayerLookDirection.down:
                            map.player.lookDirection = Player.PlayerLookDirection.left;
                            break;
                        case Player.PlayerLookDirection.left:
                            map.player.lookDirection = Player.PlayerLookDirection.up;
                            break;
                        case Player.PlayerLookDirection.right:
                            map.player.lookDirection = Player.PlayerLookDirection.down;
                            break;
                        case Player.PlayerLookDirection.up:
                            map.player.lookDirection = Player.PlayerLookDirection.right;
                            break;
                    }
                    map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
                    iTween.RotateAdd(map.player.gameObject, iTween.Hash("time", 1f, "y", 90f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Function2ActionFinished"));
                    break;
                case MainAction.MainActionType.activate:
                    break;
            }
        }
    }

    /// <summary>
    /// Mirrors Function1ActionFinished for function2; both hand control back through
    /// ActionFinished.
    /// </summary>
    void Function2ActionFinished()
    {
        function2[currentFunctionAction].forValue--;
        if (function2[currentFunctionAction].forValue == 0)
        {
            currentFunctionAction++;
        }
        runningPanel.UpdateTexts();

        if (currentFunctionAction < function2.Length && function2[currentFunctionAction].wasProgrammed)
        {
            RunCurrentFunction2Action();
        }
        else
        {
            ActionFinished();
        }
    }

    /// <summary>
    /// Failure ending. It forces idle at once with Play, also sets the idle trigger, plays the
    /// error sound and shows a popup whose restart target is the active scene. It starts no
    /// callback, so the chain stops here.
    /// </summary>
    void ErrorFound()
    {
        map.player.GetComponentInChildren<Animator>().Play("idle");
        map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
        UnityEngine.Debug.Log("Error found in programming 1");
        SoundManager.Som(errorSound);
        runningPanel.Off();
        popup.SetInfo("Que pena!", "Você bateu em um obstáculo, é necessário refazer a programação!","Reiniciar Fase", SceneManager.GetActiveScene().name, menuScene);
        popup.On();
    }

    /// <summary>
    /// Ending for a program that runs out without activating an interactable tile. It resets the
    /// animation and shows the restart popup as ErrorFound does, with a different message.
    /// </summary>
    void FinishedWithoutReachingObjective()
    {
        UnityEngine.Debug.Log("Error found in programming 2");
        map.player.GetComponentInChildren<Animator>().Play("idle");
        map.player.GetComponentInChildren<Animator>().SetTrigger("idle");
        SoundManager.Som(errorSound);
        runningPanel.Off();
        popup.SetInfo("Que pena!", "Você não atingiu o objetivo, é necessário refazer a programação!", "Reiniciar Fase", SceneManager.GetActiveScene().name, menuScene);
        popup.On();
    }

}
