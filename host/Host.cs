// The start: does the engine's part where Unity would load the first scene. It builds the scenes
// from the tables, runs the frames, and turns typed lines into the calls a player's touch gives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    private static readonly Assembly game = typeof(Title).Assembly;

    public static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--data");
        string data = at >= 0 && at + 1 < args.Length ? args[at + 1] : Environment.GetEnvironmentVariable("DUNGEON_DATA");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dungeon-data");
        Start(data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Command(line);
        }
    }

    /// <summary>A fresh engine on the saved data in that folder; the Loading scene opens the title.</summary>
    public static void Start(string dataFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = dataFolder;
        SceneTable.Register();
        Engine.LoadScene("Loading");
        Wait(0.5f);
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Runs one typed line; false when it was refused or not understood.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                case "tap" when words.Length >= 3: return Tap(words[1], words[2], words.Skip(3).ToArray());
                case "drag" when words.Length >= 2: return Drag(words.Skip(1).Select(int.Parse).ToArray());
                case "wait" when words.Length == 2: Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
                case "show": Console.Write(words.Length > 1 ? Show(words[1]) : Show()); return true;
            }
        }
        catch (FormatException) { }
        Console.WriteLine("? " + line + "   (tap <Component>[#n|@name] <Method> [args] | drag <node>... | wait <seconds> | show [<Component>[#n|@name]] | quit)");
        return false;
    }

    /// <summary>The live, active scripts of that type name, in the order they were made.</summary>
    public static List<MonoBehaviour> Live(string typeName)
    {
        return Engine.FindAll<MonoBehaviour>().Where(c => c.GetType().Name == typeName && c.gameObject.activeInHierarchy).ToList();
    }

    /// <summary>The live component a line names: the first, the n-th, or the one whose object has that name.</summary>
    private static MonoBehaviour Find(string target)
    {
        List<MonoBehaviour> live = Live(target.Split('#', '@')[0]);
        if (target.Contains('@')) return live.FirstOrDefault(c => c.name == target.Substring(target.IndexOf('@') + 1));
        if (!target.Contains('#')) return live.FirstOrDefault();
        int n = int.Parse(target.Substring(target.IndexOf('#') + 1));
        return n >= 1 && n <= live.Count ? live[n - 1] : null;
    }

    /// <summary>The name that tap takes for that live script: its type and its place in Live's order.</summary>
    private static string TapName(MonoBehaviour script) { return script.GetType().Name + "#" + (Live(script.GetType().Name).IndexOf(script) + 1); }

    /// <summary>Calls the public handler on the live component, as a Button or EventTrigger would.</summary>
    public static bool Tap(string target, string method, params string[] args)
    {
        string typeName = target.Split('#', '@')[0];
        MonoBehaviour script = Find(target);
        if (script == null) { Console.WriteLine("tap: no active " + target); return false; }
        if (Blocked(script)) { Console.WriteLine("tap: refused, the input blocker is up"); return false; }
        if (SceneTable.ButtonOn.TryGetValue(typeName + "." + method, out string[] parts)
            && parts.Any(p => !(script.GetType().GetField(p)?.GetValue(script) switch { GameObject g => g.activeInHierarchy, Component c => c.gameObject.activeInHierarchy, _ => false })))
        { Console.WriteLine("tap: refused, that button is hidden"); return false; }
        MethodInfo handler = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
        if (handler == null) { Console.WriteLine("tap: " + typeName + " has no public " + method + " taking " + args.Length + " argument(s)"); return false; }
        ParameterInfo[] parameters = handler.GetParameters();
        object[] values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        try { handler.Invoke(script, values); }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        return true;
    }

    private static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>While the input blocker is up, it takes the taps meant for the game's objects
    /// (everything but the popups above it).</summary>
    private static bool Blocked(Component script)
    {
        PopupController popups = UnityEngine.Object.FindObjectOfType<PopupController>();
        if (popups == null || popups.DefaultPopup == null || !popups.DefaultPopup.gameObject.activeInHierarchy) return false;
        return script.transform.root != popups.transform.root;
    }

    /// <summary>The hero's drag from its own node through those nodes: the drag events' handlers.</summary>
    public static bool Drag(params int[] nodes)
    {
        PlayerObject player = Live("PlayerObject").OfType<PlayerObject>().FirstOrDefault();
        if (player == null) { Console.WriteLine("drag: no hero"); return false; }
        if (Blocked(player)) { Console.WriteLine("drag: refused, the input blocker is up"); return false; }
        var nodeObjects = Live("RoomNodeObject").OfType<RoomNodeObject>().ToList();
        player.BeginDragLine();
        foreach (int id in nodes)
        {
            RoomNodeObject node = nodeObjects.FirstOrDefault(n => n.RoomNodeData.NodeID == id);
            if (node == null) { Console.WriteLine("drag: no node " + id); break; }
            player.OnDrag(new PointerEventData { position = node.transform.position });
        }
        player.FinishDragLine();
        return true;
    }

    /// <summary>The active texts and the figures a player would read off the screen.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        text.AppendLine("scene " + Engine.SceneName + ", time " + Engine.Time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        PlayerObject player = Live("PlayerObject").OfType<PlayerObject>().FirstOrDefault();
        if (player != null)
            text.AppendLine("floor " + DungeonGameManager.FloorNumber + ", room " + DungeonGameManager.CurrentRoom + ", hero on node " + player.Data.CurrentNode
                + ", HP " + player.Data.CurrentHp + ", stomach " + player.Data.StomachHP + "\n" + Room());
        text.AppendLine("rubies " + UserData.Ruby + ", diamonds " + UserData.Diamon + ", floor saved " + UserData.CurrentFloor + ", deepest " + UserData.MaxClearFloor);
        foreach (Text label in Engine.FindAll<Text>().Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)))
            text.AppendLine("  " + label.name + ": " + label.text.Replace("\n", " / "));
        return text.ToString();
    }

    /// <summary>The current room, 7 lines of 7 cells (node id = row * 7 + column): what stands on each
    /// node, named as tap names it where it can be tapped; # a border cell, . an empty one.</summary>
    private static string Room()
    {
        string[] cells = DungeonGameManager.Instance.Room.ListNode.Select(n => n.RoomNodeData.Type == NodeType.None ? "#" : ".").ToArray();
        foreach (CharacterBase c in Engine.FindAll<CharacterBase>().Where(c => c.gameObject.activeInHierarchy))
        {
            (RoomNodeObject node, int id, string what) = c switch
            {
                PlayerObject p => (null, p.Data.CurrentNode, "hero"),
                EnemyObject e => (e.CurrentNode, 0, e.Data.Type + " " + Mathf.CeilToInt(e.Data.EnemyHP) + "hp"),
                TrapBase t => (null, t.NodeID, t.Data.Type + " trap"),
                TreasureBoxObject b => (b.CurrentNode, 0, b.Data.BoxType + (b.Data.IsOpen ? " box, open" : " box")),
                FoodObject f => (f.CurrentNode, 0, f.Data.EnemyType + " " + f.Data.Type + " food"),
                ObstacleObject o => (o.CurrentNode, 0, "obstacle"),
                DoorObject d => (d.CurrentNode, 0, (d.Data.Type == DoorType.None ? "plain" : d.Data.Type.ToString()) + (d.Data.Stage == DoorStage.Clear ? " door" : " door, closed")),
                _ => (null, -1, null)
            };
            if (node != null) id = node.RoomNodeData.NodeID;
            if (id < 0 || id >= cells.Length) continue;
            string name = c.GetType().GetMethods().Any(m => m.Name.StartsWith("TapTo")) ? TapName(c) + " " : "";
            cells[id] = (cells[id] == "#" || cells[id] == "." ? "" : cells[id] + ", ") + name + what;
        }
        int[] widths = Enumerable.Range(0, RoomController.ROOM_WIDTH).Select(col => cells.Where((c, i) => i % RoomController.ROOM_WIDTH == col).Max(c => c.Length)).ToArray();
        return string.Join("\n", Enumerable.Range(0, RoomController.ROOM_HEIGHT).Select(row => "  " + string.Join(" | ",
            Enumerable.Range(0, RoomController.ROOM_WIDTH).Select(col => cells[row * RoomController.ROOM_WIDTH + col].PadRight(widths[col]))).TrimEnd()));
    }

    /// <summary>The active texts, and the active images with their sprites' names, under that component's
    /// object; one inside a row of its own (a script's object below it) is headed by the row's tap name.</summary>
    public static string Show(string target)
    {
        MonoBehaviour script = Find(target);
        if (script == null) return "show: no active " + target + "\n";
        var text = new StringBuilder();
        foreach (Graphic g in Engine.FindAll<Graphic>().Where(g => g.gameObject.activeInHierarchy && g.enabled))
        {
            MonoBehaviour row = null;
            Transform t = g.transform;
            for (; t != null && t != script.transform; t = t.parent)
                row = t.GetComponents<MonoBehaviour>().FirstOrDefault(m => m.GetType().Assembly == game) ?? row;
            if (t == null) continue;
            string head = row == null ? "" : (Live(row.GetType().Name).Count(r => r.name == row.name) == 1 ? row.GetType().Name + "@" + row.name : TapName(row)) + " ";
            if (g is Text label && !string.IsNullOrEmpty(label.text)) text.AppendLine("  " + head + label.name + ": " + label.text.Replace("\n", " / "));
            else if (g is Image image) text.AppendLine("  " + head + image.name + (image.sprite != null ? ": " + image.sprite.name : ""));
        }
        return text.ToString();
    }
}
