/*
 * Drives the game through a Session the way a player would, with typed lines such as Object.Method
 * argument, IMGUI labels and waits, and checks both the text picture and the components' state.
 * ProgrammingTests fill the action panel's main and function slots and check which slots are lit
 * and what each one holds. RunningTests run the program and check its timing, the robot's moves,
 * the success and failure popups, the second robot and the camera. Most tests start with Level,
 * naming the scene to play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Panel and Selection are expression-bodied, so they are looked up again on every use and never
/// hold an object from a scene loaded earlier in the same test.
/// </summary>
public class ProgrammingTests : Play
{
    static ActionPanel Panel => Get<ActionPanel>("ActionPanel");
    static ActionsSelection Selection => Get<ActionsSelection>("ActionsSelection");

    [Fact]
    public void StartShowsTheMenuAndStartLoadsTheFirstLevel()
    {
        // The menu is the first scene, and MainPanel's first token is its title text.
        Assert.StartsWith("== Menu ==\nMainPanel: Robô Programador", game.Picture());
        // In Fase1 the panel shows the text Main: and then an empty slot image, which prints as
        // [].
        Assert.Contains("ActionPanel: Main: | [] |", Type("MainMenu.StartButton"));
        Assert.Equal("Fase1", Application.loadedLevelName);
        // Each line falls through every case of Session.Type: x is not a slot number, Popp is not
        // an argument the method takes, and wait 1.5s fails the number parse and then names no
        // object, because wait has no dot.
        foreach (var line in new[] { "ActionPanel.MainActionButton x", "Lesson.ButtonDown Popp", "wait 1.5s" })
            Assert.Equal("Nothing answers to: " + line, Type(line));
    }

    [Fact]
    public void MainSlotIsLitAndTakesTheChosenActionWithItsCountFromOneToTen()
    {
        Level("Fase1");
        // Choosing main slot 2 lights only that slot: exactly one image keeps alpha 1, and it is
        // index 2.
        Type("ActionPanel.MainActionButton 2");
        Assert.Equal(new[] { 1f }, Panel.allImages.Select(i => i.color.a).Where(a => a == 1f));
        Assert.Equal(1f, Panel.allImages[2].color.a);
        Assert.True(On("ActionsSelection"));
        // Fase1 offers no function actions, so both function choices stay hidden.
        Assert.False(Selection.objFunction1.activeSelf || Selection.objFunction2.activeSelf);
        // The count is clamped: twelve steps up stop at 10, and twelve steps down stop at 1.
        for (int i = 0; i < 12; i++) Type("ActionsSelection.ForButtonDown true");
        Assert.Equal("10", Selection.forLoopText.text);
        for (int i = 0; i < 12; i++) Type("ActionsSelection.ForButtonDown false");
        Assert.Equal("1", Selection.forLoopText.text);
        // From 1, two steps up give 3, so walkForward is stored as moveForward with forValue 3,
        // and the slot shows sprite walk with text 3.
        Type("ActionsSelection.ForButtonDown true", "ActionsSelection.ForButtonDown true", "ActionsSelection.ActionButtonDown walkForward");
        var action = GameManager.Instance.actionsToRun[2];
        Assert.True(action.wasProgrammed);
        Assert.Equal((MainAction.MainActionType.moveForward, 3), (action.type, action.forValue));
        Assert.Equal(("walk", "3"), (Panel.allImages[2].overrideSprite.name, Panel.allTextForValues[2].text));
        // Choosing an action closes the selection.
        Assert.False(On("ActionsSelection"));

        Level("Fase2");
        Type("ActionPanel.MainActionButton 0");
        Assert.True(Selection.objFunction1.activeSelf && Selection.objFunction2.activeSelf);
    }

    [Fact]
    public void FunctionSlotsFillFunctionOneThenFunctionTwo()
    {
        Level("Fase2");
        // Function slot n is image 10 + n: n below 5 is function1[n], otherwise function2[n - 5].
        // So slot 1 lights image 11, and slot 7 fills function2[2] at image 17.
        Type("ActionPanel.FunctionActionButton 1");
        Assert.Equal(1f, Panel.allImages[11].color.a);
        // While one slot is chosen, every other slot dims to alpha 0.25.
        Assert.Equal(0.25f, Panel.allImages[1].color.a);
        // A function slot hides both function choices.
        Assert.False(Selection.objFunction1.activeSelf || Selection.objFunction2.activeSelf);
        Type("ActionsSelection.ActionButtonDown turnLeft");
        Type("ActionPanel.FunctionActionButton 7", "ActionsSelection.ForButtonDown true", "ActionsSelection.ActionButtonDown walkForward");
        var game = GameManager.Instance;
        // Function slots keep their count in forValueMax and main slots keep theirs in forValue;
        // the main program stays unprogrammed.
        Assert.Equal((MainAction.MainActionType.turnLeft, 1, true), (game.function1[1].type, game.function1[1].forValueMax, game.function1[1].wasProgrammed));
        Assert.Equal((MainAction.MainActionType.moveForward, 2, true), (game.function2[2].type, game.function2[2].forValueMax, game.function2[2].wasProgrammed));
        Assert.DoesNotContain(game.actionsToRun, a => a.wasProgrammed);
        Assert.Equal(("left", "1"), (Panel.allImages[11].overrideSprite.name, Panel.allTextForValues[11].text));
        Assert.Equal(("walk", "2"), (Panel.allImages[17].overrideSprite.name, Panel.allTextForValues[17].text));
    }

    [Fact]
    public void SubScreensConfirmTheirActionActivateLandsAtOnceOkCancels()
    {
        Level("Fase2");
        // Screen i is reached from main slot i, so the five confirmed actions fill slots 0 to 4.
        var screens = new[] { ("walkForward", "WalkScreen"), ("turnLeft", "LeftScreen"), ("turnRight", "RightScreen"), ("function1", "F1Screen"), ("function2", "F2Screen") };
        for (int i = 0; i < screens.Length; i++)
        {
            var (action, screen) = screens[i];
            Type("ActionPanel.MainActionButton " + i, "ActionsSelection.ActionButtonSpecialScreen " + action);
            Assert.True(On(screen));
            Assert.False(On("ActionsSelection"));
            // One step up from 1 and then Confirm stores count 2 and closes the sub-screen.
            Type(screen + ".ForButtonDown true", screen + ".ConfirmButton " + action);
            Assert.False(On(screen));
            // The stored type keeps the action's name, except walkForward, which becomes
            // moveForward.
            Assert.Equal(action.Replace("walkForward", "moveForward") + " 2", GameManager.Instance.actionsToRun[i].type + " " + GameManager.Instance.actionsToRun[i].forValue);
        }
        // activate has no sub-screen: it lands in slot 5 at once, and no Screen line appears in
        // the picture.
        Type("ActionPanel.MainActionButton 5", "ActionsSelection.ActionButtonSpecialScreen activate");
        Assert.Equal(MainAction.MainActionType.activate, GameManager.Instance.actionsToRun[5].type);
        Assert.DoesNotContain("Screen:", game.Picture());

        // Cancel closes the selection, leaves slot 6 unprogrammed and relights every image.
        Type("ActionPanel.MainActionButton 6", "ActionPanel.CancelAction");
        Assert.False(On("ActionsSelection"));
        Assert.False(GameManager.Instance.actionsToRun[6].wasProgrammed);
        Assert.All(Panel.allImages, i => Assert.Equal(1f, i.color.a));
        // CloseButton hides the whole panel, and OpenButton brings it back.
        Type("ActionPanel.CloseButton");
        Assert.False(On("ActionPanel"));
        Type("ActionPanel.OpenButton");
        Assert.True(On("ActionPanel"));
    }
}

public class RunningTests : Play
{
    /// <summary>
    /// The running panel's count text for a main slot.
    /// </summary>
    static Text Count(int slot) => Get<RunningPanel>("RunningPanel").txtMainActions[slot];

    [Fact]
    public void RunShowsTheProgramThenAfterTwoSecondsWalksATileACountAndTurns()
    {
        Level("Fase1");
        Main(0, "walkForward", 2);
        Main(1, "turnRight");
        // RunButton is called directly rather than typed, so no frames play until the test steps
        // time itself with game.Play.
        Get<ActionPanel>("ActionPanel").RunButton();
        // After 1.9 seconds, just under the pause before the first step, the program shows dimmed
        // as (walk 2) and (right 1), and the robot has not moved.
        game.Play(1.9f, false);
        Assert.False(On("ActionPanel"));
        Assert.Contains("RunningPanel: Main: | (walk 2) | (right 1) | F1: | F2:", game.Picture());
        Assert.Equal((0, 0f), (Robot.posY, Robot.transform.position.z));
        // At 2.1 seconds the first step is under way: posY is already 1, z lies between 0 and 1,
        // the animator walks, and the count still reads 2.
        game.Play(0.2f, false);
        Assert.Equal((1, "walk", "2"), (Robot.posY, Robot.GetComponentInChildren<Animator>().state, Count(0).text));
        Assert.InRange(Robot.transform.position.z, 0.01f, 0.99f);
        // A second later posY is 2 and the count reads 1, so the count lags one step behind posY.
        game.Play(1f, false);
        Assert.Equal((2, "1"), (Robot.posY, Count(0).text));
        // Played to idle, the turn right leaves the robot on (0,2) facing right, rotated to 90
        // degrees, with slot 1's count at 0.
        game.Play(Session.Ceiling);
        Assert.Equal((0, 2, Player.PlayerLookDirection.right), (Robot.posX, Robot.posY, Robot.lookDirection));
        Assert.Equal((0f, 2f, 90f), (Robot.transform.position.x, Robot.transform.position.z, Robot.transform.localEulerAngles.y));
        Assert.Equal("0", Count(1).text);
    }

    [Fact]
    public void FunctionsPlayTheirSlotsAsOftenAsTheMainCountSays()
    {
        Level("Fase2");
        var stair = new[] { "walkForward", "turnLeft", "walkForward", "turnRight" };
        for (int i = 0; i < 4; i++)
        {
            // The same four-action stair goes into function1 slots 0 to 3 and into function2
            // through slots 5 to 8.
            Function(i, stair[i]);
            Function(5 + i, stair[i]);
        }
        // function1 twice and function2 once play the stair three times, so the robot ends on
        // (3,3), where activate opens the Lesson.
        Main(0, "function1", 2);
        Main(1, "function2");
        Main(2, "activate");
        // Because the line is typed, frames play until idle and the whole program has run before
        // the asserts.
        Type("ActionPanel.RunButton");
        Assert.Equal((3, 3), (Robot.posX, Robot.posY));
        Assert.True(On("Lesson"));
    }

    [Fact]
    public void ActivatingTheGoalOpensTheLessonThenThePopupLeadsToTheNextLevel()
    {
        Level("Fase1");
        Main(0, "walkForward", 3);
        Main(1, "turnRight");
        Main(2, "walkForward");
        Main(3, "activate");
        // Walk 3, turn right, walk 1 and activate reach Fase1's goal, and the last sound played is
        // success.
        Type("ActionPanel.RunButton");
        Assert.EndsWith("success", Sounds);
        Assert.True(On("Lesson"));
        // The popup waits until the lesson's button opens it.
        Assert.False(On("Popup"));
        Assert.Contains("Popup: Parabéns! | Você conseguiu atingir o objetivo! | Próxima Fase | Menu", Type("Lesson.ButtonDown Popup"));
        // On the success popup, CustomButtonDown loads the next level.
        Type("Popup.CustomButtonDown");
        Assert.Equal("Fase2", Application.loadedLevelName);
    }

    // Programs as "action*count" cards in the main slots.
    [Theory]
    [InlineData("Fase1", "", "bateu")]
    [InlineData("Fase1", "walkForward", "não atingiu")]
    [InlineData("Fase1", "walkForward turnRight walkForward", "bateu")]
    [InlineData("Fase1", "turnLeft walkForward", "bateu")]
    [InlineData("Fase1", "turnRight*2 walkForward", "bateu")]
    [InlineData("Fase1", "walkForward*4", "bateu")]
    [InlineData("Fase1", "walkForward*2 turnRight walkForward*4", "bateu")]
    [InlineData("Fase2", "function1", "bateu")]
    public void ObstaclesEdgesUnsetSlotsAndShortProgramsFailAndRestartTheLevel(string level, string program, string message)
    {
        Level(level);
        // Cards become main slots in order: turnRight*2 walkForward gives slot 0 turnRight with
        // count 2 and slot 1 walkForward with count 1; an empty program runs with no slot set.
        var cards = program.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < cards.Length; i++)
        {
            var card = cards[i].Split('*');
            Main(i, card[0], card.Length > 1 ? int.Parse(card[1]) : 1);
        }
        var screen = Type("ActionPanel.RunButton");
        // Every failure ends on the error sound and a popup naming the cause, bateu or não
        // atingiu, with restart and menu buttons; the running panel is closed.
        Assert.EndsWith("error", Sounds);
        Assert.Contains("Popup: Que pena! | Você " + message, screen);
        Assert.Contains("| Reiniciar Fase | Menu", screen);
        Assert.False(On("RunningPanel"));
        // On the failure popup the same button restarts the level: the robot is back on (0,0), and
        // no slot stays programmed.
        Type("Popup.CustomButtonDown");
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal((0, 0), (Robot.posX, Robot.posY));
        Assert.DoesNotContain(GameManager.Instance.actionsToRun, a => a.wasProgrammed);
    }

    [Fact]
    public void TheSecondRobotCopiesTheProgramStandsInTheWayAndMakesTheGoal()
    {
        Level("Fase3");
        Main(0, "turnRight");
        Main(1, "walkForward");
        Assert.Contains("Você bateu", Type("ActionPanel.RunButton"));

        Type("Popup.CustomButtonDown");
        // After the restart, walk 3, right and activate leave Robot2 on (1,3) facing right; that
        // tile holds the goal, (1,0) is clean, and the Lesson opens.
        Main(0, "walkForward", 3);
        Main(1, "turnRight");
        Main(2, "activate");
        Type("ActionPanel.RunButton");
        var second = Get<Player>("Robot2");
        Assert.Equal((1, 3, Player.PlayerLookDirection.right), (second.posX, second.posY, second.lookDirection));
        Assert.Equal(MapManagerTile.TileContent.interactableObject, GameManager.Instance.map.GetTile(1, 3).content);
        Assert.Equal(MapManagerTile.TileContent.clean, GameManager.Instance.map.GetTile(1, 0).content);
        Assert.True(On("Lesson"));
        // On the success popup, MenuButtonDown returns to the Menu scene.
        Type("Lesson.ButtonDown Popup", "Popup.MenuButtonDown");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheCameraFollowsTheRobotAndObstaclesHideTheirFloor()
    {
        Level("Fase1");
        // These are the tiles whose Renderer is off, in tile order; in Fase1 they are the
        // obstacles at (3,0) and (1,1).
        var hidden = GameManager.Instance.map.tiles.Where(t => !t.GetComponent<Renderer>().enabled).Select(t => (t.posX, t.posY));
        Assert.Equal(new[] { (3, 0), (1, 1) }, hidden);
        Main(0, "walkForward", 3);
        Type("ActionPanel.RunButton");
        game.Play(10f, false);
        var camera = Camera.main.transform.position;
        // The camera's x and z are compared within 0.01 each, through a custom comparer on the
        // pair.
        Assert.Equal((0f, -2f), (camera.x, camera.z), (a, b) => System.Math.Abs(a.Item1 - b.Item1) < 0.01 && System.Math.Abs(a.Item2 - b.Item2) < 0.01);
    }
}
