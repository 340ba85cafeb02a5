// Example start: plays the engine's part. Loads the scenes, runs the frames and carries out the typed commands
// (wait, click, enter, exit, call, key, mouse, camera, show, inspect, quit).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLoop;
using Map.Locations.Data;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Runs the game without an editor. Start loads the first scene and steps frames until Map is
    /// active. Execute runs one text command, then steps frames so its effects settle before the
    /// next command.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Numbers are parsed and printed with the invariant culture, so "0.5" means the same on
        /// every machine.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // Component classes by name: the game's first, then the stand-in's and this start's.
        private static readonly Type[] Types = new[] { typeof(GameManager), typeof(GameObject), typeof(Host) }
            .SelectMany(t => t.Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();

        /// <summary>
        /// Fixes the culture, resets the engine, seeds Random with 1 so that runs repeat, registers
        /// the scene builders and loads the scene at index 0.
        /// </summary>
        public static void Start()
        {
            CultureInfo.CurrentCulture = Inv;
            Engine.Reset();
            UnityEngine.Random.InitState(1);
            SceneSetup.Register();
            SceneManager.LoadScene(0);
            // The cap of 1000 frames ends the loop if Map never becomes active. Start then returns
            // without reporting anything.
            for (var i = 0; i < 1000 && SceneManager.GetActiveScene().name != "Map"; i++)
                Engine.Frame();
            // One extra frame so that the Map scene, now active, runs its start before the first
            // command.
            Engine.Frame();
        }

        /// <summary>
        /// Same as the two-argument form, writing to the console.
        /// </summary>
        public static bool Execute(string line) => Execute(line, Console.Out);

        // Runs one command; false for quit. Every command but wait, show and inspect is followed by one frame,
        // and by one more when a scene loads in it.
        public static bool Execute(string line, TextWriter o)
        {
            // Empty entries are removed, so repeated spaces between words do no harm.
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped with true, and no frame is run.
            if (a.Length == 0 || a[0].StartsWith('#'))
                return true;
            try
            {
                switch (a[0])
                {
                    // Quit is the only command that returns false, and it runs no frame.
                    case "quit":
                        return false;
                    // Advance moves the clock by S seconds; an extra frame runs only when it
                    // returns true.
                    case "wait" when a.Length == 2:
                        if (Engine.Advance(float.Parse(a[1], Inv)))
                            Engine.Frame();
                        return true;
                    case "show":
                        Show(o);
                        return true;
                    case "inspect" when a.Length == 2:
                        Inspect(a[1], o);
                        return true;
                    // The coordinate form sends the event to every component of the cell and of
                    // its children, with no bubbling. A missing GridManager or cell prints the
                    // message.
                    case "click" or "enter" or "exit" when a.Length == 3 && int.TryParse(a[1], out var x) && int.TryParse(a[2], out var y):
                        var cell = First<GridManager>()?.GetCell(new Vector2Int(x, y));
                        if (cell == null)
                            o.WriteLine($"No map cell at ({a[1]}, {a[2]})");
                        else
                            Pointer(a[0], cell.GetComponentsInChildren<Component>(), o);
                        break;
                    // The T or T#K form finds an active component and bubbles the event up from
                    // its object.
                    case "click" or "enter" or "exit" when a.Length == 2:
                        var target = Find(a[1], false, o);
                        if (target != null)
                            Bubble(a[0], target.transform, o);
                        break;
                    // call T METHOD [ARG...]: anything after the method name becomes one argument.
                    case "call" when a.Length >= 3:
                        Call(a, o);
                        break;
                    case "key" when a.Length == 2:
                        Keyboard.current.Press(a[1]);
                        break;
                    case "mouse" when a.Length == 3:
                        Mouse.current.MoveTo(new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv)));
                        break;
                    // With no main camera the guard fails and the line falls through to default,
                    // which reports it as unknown. The camera's z is kept.
                    case "camera" when a.Length == 3 && Camera.main != null:
                        var cam = Camera.main.transform;
                        cam.position = new Vector3(float.Parse(a[1], Inv), float.Parse(a[2], Inv), cam.position.z);
                        break;
                    // Also catches a known verb with the wrong number of words, such as "wait"
                    // alone. It returns before the frame step.
                    default:
                        o.WriteLine($"Unknown command: {line.Trim()} (wait S, click/enter/exit X Y or T, call T METHOD [ARG], "
                                    + "key K, mouse X Y, camera X Y, show, inspect T, quit)");
                        return true;
                }
                // A scene that the frame loaded starts before the next command, as at the start.
                if (Engine.Frame())
                    Engine.Frame();
            }
            catch (Exception e)
            {
                // Methods called through reflection wrap their exceptions in
                // TargetInvocationException, so the inner exception is printed because it names
                // the real error.
                e = e is TargetInvocationException { InnerException: not null } ? e.InnerException : e;
                o.WriteLine($"Exception: {e.GetType().Name}: {e.Message}");
                // At most four stack lines are printed, with trailing carriage returns trimmed.
                // After an exception no frame runs, and the loop continues.
                o.WriteLine(string.Join(Environment.NewLine, (e.StackTrace ?? "").Split('\n').Take(4).Select(s => s.TrimEnd())));
            }
            return true;
        }

        /// <summary>
        /// Returns null when no such object exists.
        /// </summary>
        private static T First<T>() where T : Object => Object.FindFirstObjectByType<T>();

        // T or T#K: the K-th (from 0) live component of class T, active ones only unless inactive is true.
        private static Component Find(string spec, bool inactive, TextWriter o)
        {
            // "TroopView#2" gives the class TroopView and k = 2. A K that is not a number throws
            // FormatException, which Execute reports.
            var parts = spec.Split('#');
            var k = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            // Matched by simple class name against the preloaded list; the first type with that
            // name wins.
            var type = Types.FirstOrDefault(t => t.Name == parts[0]);
            if (type == null)
            {
                o.WriteLine($"No component class named {parts[0]}");
                return null;
            }
            // Sorting by instance ID keeps each K pointing at the same object from one command to
            // the next. Without inactive, disabled Behaviours are dropped too, but components that
            // are not Behaviours, such as Transform, stay.
            var found = Object.FindObjectsByType(type, inactive ? FindObjectsInactive.Include : FindObjectsInactive.Exclude, FindObjectsSortMode.InstanceID)
                .Cast<Component>().Where(c => inactive || c is not Behaviour b || b.enabled).ToList();
            // For example, "Slider#3" when two sliders exist prints "No active Slider #3 (2
            // found)".
            if (k < found.Count)
                return found[k];
            o.WriteLine($"No {(inactive ? "" : "active ")}{parts[0]} #{k} ({found.Count} found)");
            return null;
        }

        // As the event system does: the first object up the parents that handles the event gets it.
        private static void Bubble(string verb, Transform t, TextWriter o)
        {
            // Walks from the object to the root and stops at the first level where some component
            // handles the verb. A null writer keeps each level's miss silent, so only one message
            // appears.
            for (; t != null; t = t.parent)
                if (Pointer(verb, t.GetComponents<Component>(), null) > 0)
                    return;
            o.WriteLine($"Nothing handles {verb} there");
        }

        /// <summary>
        /// Calls the handler for the verb on each live, enabled component in the list and returns
        /// how many handled it. All of them share one new PointerEventData.
        /// </summary>
        private static int Pointer(string verb, Component[] components, TextWriter o)
        {
            var data = new PointerEventData();
            var n = 0;
            foreach (var c in components)
            {
                if (c == null || !c.gameObject.activeInHierarchy || c is Behaviour { enabled: false })
                    continue;
                if (verb == "click" && c is IPointerClickHandler click)
                    click.OnPointerClick(data);
                else if (verb == "enter" && c is IPointerEnterHandler enter)
                    enter.OnPointerEnter(data);
                else if (verb == "exit" && c is IPointerExitHandler exit)
                    exit.OnPointerExit(data);
                else
                    continue;
                n++;
            }
            // The writer is null when Bubble calls this, so only direct cell commands print here.
            if (n == 0)
                o?.WriteLine($"Nothing handles {verb} there");
            return n;
        }

        // A public method by name, with ARG (the rest of the line) parsed to fit its parameter.
        private static void Call(string[] a, TextWriter o)
        {
            // Only active, enabled components can be called.
            var c = Find(a[1], false, o);
            if (c == null)
                return;
            // The rest of the line is joined with single spaces, so "call T Say hello  world"
            // passes "hello world".
            var arg = a.Length > 3 ? string.Join(" ", a.Skip(3)) : null;
            // Overloads are tried in GetMethods order. The first one that has the right parameter
            // count and whose parameter type accepts the argument is invoked.
            foreach (var m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == a[2]))
            {
                var ps = m.GetParameters();
                // No ARG requires zero parameters; an ARG requires exactly one.
                if (ps.Length != (arg == null ? 0 : 1))
                    continue;
                object[] args;
                try
                {
                    args = arg == null ? Array.Empty<object>() : new[] { Parse(arg, ps[0].ParameterType) };
                }
                catch (Exception e) when (e is FormatException or ArgumentException or OverflowException)
                {
                    // If the argument does not fit, the next overload is tried. With Foo(int) and
                    // Foo(string), the argument "abc" fails the int and reaches the string.
                    continue;
                }
                // Exceptions thrown by the method reach Execute's catch, which unwraps them.
                var r = m.Invoke(c, args);
                // Void methods print nothing; other results are formatted by Fmt.
                if (m.ReturnType != typeof(void))
                    o.WriteLine($"{a[1]}.{a[2]} returned {Fmt(r, 0)}");
                return;
            }
            // Reached only when no overload took the argument, or the method does not exist.
            o.WriteLine($"{c.GetType().Name} has no public method {a[2]} taking {(arg == null ? "no argument" : $"\"{arg}\"")}");
        }

        /// <summary>
        /// Accepts string, enum (ignoring case), bool, int and float parameters; any other type
        /// throws FormatException, so Call skips that overload.
        /// </summary>
        private static object Parse(string s, Type t)
        {
            if (t == typeof(string))
                return s;
            if (t.IsEnum)
                return Enum.Parse(t, s, true);
            // "1" gives true and "0" gives false; anything else goes to bool.Parse, so "true" and
            // "False" work.
            if (t == typeof(bool))
                return s == "1" || (s != "0" && bool.Parse(s));
            if (t == typeof(int))
                return int.Parse(s, Inv);
            if (t == typeof(float))
                return float.Parse(s, Inv);
            throw new FormatException();
        }

        // The screen as text: the map (y up) and every visible text and card image.
        private static void Show(TextWriter o)
        {
            // Round, stage and current player are read from fields by name; Get returns null for a
            // missing field, and null prints as empty text.
            var game = First<GameManager>();
            var players = First<CharacterManager>();
            o.WriteLine($"scene {SceneManager.GetActiveScene().name}, time {Time.time:0.00} s, timeScale {Time.timeScale:0.###}" + (game == null ? "" :
                $", round {Build.Get(game, "round")}, stage {Build.Get(game, "stage")}, player {Build.Get(players, "currentPlayer")}"
                + (game.isBotMatch ? ", bot match" : "")));
            var grid = First<GridManager>();
            if (grid != null)
            {
                var cells = grid.GetGridCells();
                // The width comes from the largest x plus one. Rows are printed from the largest y
                // down to 0, so y grows upward as on screen.
                var w = cells.Max(c => c.gridPos.x) + 1;
                o.WriteLine("map: owner P0/P1 x troops, barrier, [highlight sprite], !battle");
                for (var y = cells.Max(c => c.gridPos.y); y >= 0; y--)
                    o.WriteLine($"y{y} |" + string.Concat(Enumerable.Range(0, w).Select(x => $" {CellText(grid.GetCell(new Vector2Int(x, y))),-18}|")));
                // Column labels x0, x1 and so on, padded to the same width as the cells.
                o.WriteLine("    " + string.Concat(Enumerable.Range(0, w).Select(x => $" x{x,-18}")));
            }
            o.WriteLine("texts:");
            // A text is listed only when it is enabled, not empty and more than 1% opaque. A
            // partly faded text is marked, for example "(alpha 0.50)".
            foreach (var t in Object.FindObjectsByType<TMP_Text>(FindObjectsSortMode.InstanceID))
                if (t.enabled && !string.IsNullOrEmpty(t.text) && t.color.a > 0.01f)
                    o.WriteLine($"  {Path(t)}: {t.text}" + (t.color.a < 0.99f ? $"  (alpha {t.color.a:0.00})" : ""));
            // Images are listed by their sprite's name; images without a sprite are skipped.
            foreach (var i in Object.FindObjectsByType<Image>(FindObjectsSortMode.InstanceID))
                if (i.enabled && i.sprite != null)
                    o.WriteLine($"  {Path(i)}: image {i.sprite.name}");
        }

        /// <summary>
        /// "." marks a cell with no owner (PlayerId -1); otherwise the text looks like "P0x3". The
        /// barrier name, "[sprite]" for the highlight and "!battle" are appended when present, as
        /// in "P1x2 [lit] !battle".
        /// </summary>
        private static string CellText(GridCell cell)
        {
            var d = cell.Data;
            var s = d.PlayerId == -1 ? "." : $"P{d.PlayerId}x{d.TroopsCount}";
            if (d.Barrier != BarrierType.None)
                s += " " + d.Barrier;
            var sprite = cell.Highlight.GetComponent<SpriteRenderer>().sprite;
            if (sprite != null)
                s += $" [{sprite.name}]";
            if (Build.Get(cell.View, "BattleObject") is GameObject { activeSelf: true })
                s += " !battle";
            return s;
        }

        // The object's path, from its map cell if it is in one.
        private static string Path(Component c)
        {
            // Joins names up the parents and stops at the first ancestor that is a GridCell, which
            // is shown as "Cell (x, y)", for example "Cell (2, 3)/P0/Troops 1".
            var s = c.name;
            for (var t = c.transform.parent; t != null; t = t.parent)
            {
                var cell = t.GetComponent<GridCell>();
                s = (cell != null ? $"Cell {cell.gridPos}" : t.name) + "/" + s;
                if (cell != null)
                    break;
            }
            return s;
        }

        /// <summary>
        /// Includes inactive objects, unlike the other lookups. It prints the fields of each class
        /// from the actual type up to, but not including, MonoBehaviour, Behaviour or Component.
        /// </summary>
        private static void Inspect(string spec, TextWriter o)
        {
            var c = Find(spec, true, o);
            if (c == null)
                return;
            var rect = c.transform as RectTransform;
            o.WriteLine($"{Path(c)} ({c.GetType().Name}): active {c.gameObject.activeInHierarchy}, position {c.transform.position}"
                        + (rect != null ? $", anchored {rect.anchoredPosition}" : ""));
            // Backing field names are shortened, so "<Title>k__BackingField" prints as "Title".
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    o.WriteLine($"  {f.Name.Replace("k__BackingField", "").Trim('<', '>')} = {Fmt(f.GetValue(c), 0)}");
        }

        /// <summary>
        /// Unity objects are tested by their bool conversion, so destroyed ones print "null". depth
        /// limits how far nested serializable objects are expanded.
        /// </summary>
        private static string Fmt(object v, int depth)
        {
            switch (v)
            {
                case null:
                    return "null";
                case Material m:
                    return $"{m.name} {Build.Get(m, "block")}";
                // A destroyed Transform or GameObject fails its when clause and falls through to
                // the later cases, which print "null".
                case Transform t when t:
                    return $"{t.name} at {t.position}" + (t.gameObject.activeSelf ? "" : " (off)");
                case GameObject g when g:
                    return g.name + (g.activeSelf ? "" : " (off)");
                case Component c:
                    return c ? $"{c.name} ({c.GetType().Name})" : "null";
                case Object u:
                    return u ? u.name : "null";
                case string s:
                    return $"\"{s}\"";
                case float f:
                    return f.ToString("0.###", Inv);
                // Delegates print their type name only.
                case Delegate:
                    return v.GetType().Name;
                // Dictionaries come before IEnumerable because they are enumerable too; strings
                // are handled earlier for the same reason.
                case IDictionary d:
                    return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => $"{Fmt(k, depth + 1)}: {Fmt(d[k], depth + 1)}")) + "}";
                case IEnumerable e:
                    return "[" + string.Join(", ", e.Cast<object>().Select(x => Fmt(x, depth + 1))) + "]";
            }
            var type = v.GetType();
            // Plain ToString is used for primitives, enums, nesting deeper than two, types without
            // [Serializable], and types that override ToString. Only the remaining types have
            // their fields listed.
            if (type.IsPrimitive || type.IsEnum || depth > 2 || !type.IsDefined(typeof(SerializableAttribute), false) ||
                type.GetMethod("ToString", Type.EmptyTypes)?.DeclaringType is { } d2 && d2 != typeof(object) && d2 != typeof(ValueType))
                return Convert.ToString(v, Inv);
            // Lists public and private fields, for example "{lines=[...]}".
            return "{" + string.Join(", ", type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(f => $"{f.Name}={Fmt(f.GetValue(v), depth + 1)}")) + "}";
        }
    }
}
