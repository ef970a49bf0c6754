using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.ui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host, doing Unity's part: it loads the scene named on the command line, then plays
/// it from the commands read one a line from standard input, and after each prints what the screen
/// would show. Each command but wait is followed by one frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// How each thing on the board is drawn; a later one is drawn over an earlier one.
    /// </summary>
    private const string Marks = ".$LFSAHDUoG@";

    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Splash");
        Engine.Run(0.02f);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (Enum.TryParse(words[0], out KeyCode key) && Enum.IsDefined(key))
                Engine.KeyUp(key);
            else if (words[0] == "swipe" && words.Length == 5)
                Engine.Swipe(new Vector2(Number(words[1]), Number(words[2])),
                    new Vector2(Number(words[3]), Number(words[4])));
            else if (words[0] == "wait" && words.Length == 2)
                Engine.Run(Number(words[1]));
            else if (words[0] == "click" && words.Length >= 2)
                Click(words[1], words.Skip(2).Select(w => (object) int.Parse(w)).ToArray());
            else if (words[0] == "load" && words.Length == 2)
                Engine.Load(words[1]);
            else
                Console.WriteLine("unknown command: " + line);
            // What a command does shows on the frame that follows it.
            if (words[0] != "wait")
                Engine.Run(0.02f);
            Show();
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The press of a button that calls this public method of the scene's active component of this
    /// type; a button that is not interactable does nothing.
    /// </summary>
    private static void Click(string target, object[] args)
    {
        var names = target.Split('.');
        var component = Engine.Active.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == names[0]);
        var method = component?.GetType().GetMethod(names.Last());
        var button = component?.GetComponent<Button>();
        if (method == null || method.GetParameters().Length != args.Length)
            Console.WriteLine("no such button: " + target);
        else if (button && !button.interactable)
            Console.WriteLine("the button can't be pressed now");
        else
            method.Invoke(component, args);
    }

    private static void Show()
    {
        Console.WriteLine("== " + Engine.Scene);
        if (UnityEngine.Object.FindObjectOfType<GameManager>())
            ShowBoard();
        foreach (var gameObject in Engine.Active)
        {
            var text = gameObject.GetComponent<Text>();
            if (text)
                Console.WriteLine("Text " + gameObject.name + ": " + text.text);
            var button = gameObject.GetComponent<Button>();
            if (button)
                Console.WriteLine("Button " + gameObject.name + (button.interactable ? ": can be pressed" : ": disabled"));
            if (gameObject.name.EndsWith("Panel") || gameObject.name.EndsWith("Tip"))
                Console.WriteLine("Open " + gameObject.name);
        }
    }

    /// <summary>
    /// # wall, . dot, $ golden dot, power-ups by kind (L extra life, F fast, S slow, A armor,
    /// H half, D double, U super), G ghost, @ head, o body.
    /// </summary>
    private static void ShowBoard()
    {
        var rows = Enumerable.Range(0, 18).Select(r =>
            Enumerable.Range(0, 12).Select(c => GameManager.Board[r, c] == 1 ? '#' : ' ').ToArray()).ToArray();
        var things = Engine.Active.Select(o => (o.transform.position, mark: Mark(o))).Where(t => t.mark != ' ');
        foreach (var (position, mark) in things.OrderBy(t => Marks.IndexOf(t.mark)))
        {
            var (column, row) = Cell(position);
            if (row >= 0 && row < 18 && column >= 0 && column < 12)
                rows[row][column] = mark;
        }

        foreach (var row in rows)
            Console.WriteLine(new string(row));
        Console.WriteLine("score " + User.Score + ", extra " + User.ExtraScore + ", hearts " + User.Health +
                          ", gold " + User.GoldenScore + ", level " + GameManager.Level);
    }

    /// <summary>
    /// The board cell (column, row) nearest to a world position, by the Player's mapping.
    /// </summary>
    public static (int, int) Cell(Vector3 position)
    {
        return ((int) Math.Round((position.x + 4.4f) / 0.8f), (int) Math.Round((7.8f - position.y) / 0.8f));
    }

    private static char Mark(GameObject gameObject)
    {
        var dot = gameObject.GetComponent<Dot>();
        var powerUp = gameObject.GetComponent<PowerUp>();
        if (dot)
            return !gameObject.GetComponent<SpriteRenderer>().enabled ? ' ' : dot.IsGolden ? '$' : '.';
        if (powerUp)
            return Marks[2 + (int) powerUp.PowerUps];
        if (gameObject.GetComponent<Ghost>())
            return 'G';
        if (gameObject.GetComponent<Player>())
            return '@';
        return gameObject.name == "Body" ? 'o' : ' ';
    }
}
