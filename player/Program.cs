// The host's part of the game, headless: sets the data folder, registers the scene builders, loads the
// splash scene, runs frames, and takes typed commands the way a tapped button calls its handler.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Execute reads a command as "Type.member.member arg arg". It finds the type by reflection, picks
/// the object to act on, walks the member path one value at a time and prints the last value, or
/// nothing for void methods, waits and started coroutines.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The splash scene is loaded and one frame has run before the first typed command is read.
        Start();
        string line;
        // ReadLine returns null at the end of input, which ends the loop like "quit" does, so
        // Host.Quit runs in both cases.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped, so a command script can carry
            // comment lines.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            string result = Execute(line);
            if (result != null)
                Console.WriteLine(result);
        }
        Host.Quit();
    }

    /// <summary>Sets the data folder, registers the scenes and loads the splash scene.</summary>
    public static void Start()
    {
        // When the variable is unset or empty, persistentDataPath keeps the engine's default.
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        if (!string.IsNullOrEmpty(dataPath))
        {
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
        }

        // Every builder is registered before LoadScene, and the names given here are the ones
        // LoadScene accepts.
        SceneManager.Register("splash", SplashScene.Build);
        SceneManager.Register("main", MainScene.Build);
        SceneManager.Register("loveContest", LoveContestScene.Build);
        SceneManager.Register("inventContest", InventContestScene.Build);
        SceneManager.Register("weightContest", WeightContestScene.Build);
        SceneManager.Register("gagContest", GagContestScene.Build);
        SceneManager.Register("platform", PlatformScene.Build);
        SceneManager.LoadScene("splash");
        Host.Frame();
    }

    /// <summary>Runs one typed command and returns what it prints, or null.</summary>
    public static string Execute(string line)
    {
        try
        {
            // When the line is empty, parts is empty and parts[0] throws IndexOutOfRangeException,
            // which the catch turns into an error line.
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // "wait 1.5" runs the host for that many seconds. The number is parsed with the
            // invariant culture, so it takes a dot as the decimal separator.
            if (parts[0] == "wait")
            {
                Host.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return null;
            }
            // For example, "ResourceManager.AddAccountExp 10" gives the path ["ResourceManager",
            // "AddAccountExp"] and the arguments ["10"].
            string[] path = parts[0].Split('.');
            if (path.Length < 2)
                return "Error: unknown command " + parts[0];
            // Only the store completes an in-app purchase: a typed line naming its callbacks or the IAP event, in any case, is refused.
            if (new[] { "OnPurchaseComplete", "OnPurchaseConfirm" }.Any(name => line.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
                return "Error: " + line + " reaches a purchase callback, which the store alone calls";
            string typeName = path[0];
            int index = 0;
            // "Type#n" skips the static singleton and takes the n-th live component. For example,
            // "AnimalController#2.OnDanceBit" gives typeName "AnimalController" and index 2. A bad
            // number throws FormatException, which the catch reports.
            int hash = typeName.IndexOf('#');
            if (hash >= 0)
            {
                index = int.Parse(typeName.Substring(hash + 1));
                typeName = typeName.Substring(0, hash);
            }
            Type type = FindType(typeName);
            if (type == null)
                return "Error: no type " + typeName;
            return Invoke(type, index, hash >= 0, path.Skip(1).ToArray(), parts.Skip(1).ToArray());
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by the invoked member in
            // TargetInvocationException. It is unwrapped here so the error line shows the member's
            // own exception.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            return "Error: " + e.GetType().Name + ": " + e.Message;
        }
    }

    static Type FindType(string name)
    {
        // The game's assembly is searched before UnityEngine's, and the first match by short or
        // full name wins, so a game type hides an engine type of the same name.
        foreach (Assembly assembly in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name);
            if (type != null)
                return type;
        }
        return null;
    }

    static object Target(Type type, int index, bool indexed)
    {
        // Without "#n", a public static field or property named instance, Instance or Current is
        // tried, in that order.
        if (!indexed)
        {
            foreach (string name in new[] { "instance", "Instance", "Current" })
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
                // A field is read in preference to a property of the same name.
                object value = field != null ? field.GetValue(null) : property != null ? property.GetValue(null) : null;
                // The Unity Object == operator reports a destroyed object as null, so a singleton
                // that was destroyed is skipped even though its reference is set.
                if (value != null && type.IsInstanceOfType(value) && !(value is UnityEngine.Object && (UnityEngine.Object)value == null))
                    return value;
            }
        }
        // As a fallback, only components active in the hierarchy count. Without "#n" the index
        // stays 0, so the first match in Host.Components order is taken.
        var live = Host.Components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToList();
        return index < live.Count ? live[index] : null;
    }

    static string Invoke(Type type, int index, bool indexed, string[] path, string[] textArgs)
    {
        // FlattenHierarchy makes inherited static members visible. Non-public members are also
        // reachable.
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // The label uses the starting type's name, because the loop replaces type with each step's
        // runtime type.
        string label = type.Name + "." + string.Join(".", path) + " = ";
        object target = null;
        bool first = true;
        for (int step = 0; step < path.Length; step++)
        {
            string memberName = path[step];
            bool last = step == path.Length - 1;
            // Only the last member receives the typed arguments. Earlier steps must be
            // zero-argument methods, fields or properties.
            int argCount = last ? textArgs.Length : 0;
            // A method is matched by name and parameter count only. Among overloads with the same
            // count, the first one GetMethods returns wins. Generic methods are skipped because no
            // type arguments can be given.
            MethodInfo method = type.GetMethods(all).FirstOrDefault(m => m.Name == memberName && m.GetParameters().Length == argCount && !m.IsGenericMethod);
            MemberInfo member = method;
            if (member == null)
                member = (MemberInfo)type.GetField(memberName, all) ?? type.GetProperty(memberName, all);
            if (member == null)
                return "Error: " + type.Name + " has no member " + memberName + " with " + argCount + " arguments";

            // For a property, GetGetMethod(true) also returns a non-public getter.
            bool isStatic = method != null ? method.IsStatic
                : member is FieldInfo ? ((FieldInfo)member).IsStatic
                : ((PropertyInfo)member).GetGetMethod(true).IsStatic;
            // A static member is called with a null target. Only the first instance step looks up
            // a target; later steps act on the previous step's value.
            if (isStatic)
                target = null;
            else if (first)
            {
                target = Target(type, index, indexed);
                if (target == null)
                    return "Error: no live " + type.Name;
            }
            first = false;

            object value;
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    values[i] = Convert(textArgs[i], parameters[i].ParameterType);
                value = method.Invoke(target, values);
                // A void last call prints nothing.
                if (last && method.ReturnType == typeof(void))
                    return null;
                // An IEnumerator returned by a MonoBehaviour's method is started as a coroutine on
                // that component instead of being printed, for example
                // "AnimalController#0.InvitedAnimalGoodByeSequence".
                if (last && value is IEnumerator && target is MonoBehaviour)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)value);
                    return null;
                }
            }
            else
                value = member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
            if (last)
                return label + Format(value);
            // A null value in the middle of the path stops the walk with a message instead of a
            // NullReferenceException on the next step.
            if (value == null)
                return "Error: " + memberName + " is null";
            target = value;
            // The next member is looked up on the value's runtime type, not on its declared type.
            type = value.GetType();
        }
        // Reached only with an empty path, which Execute never passes because it requires at least
        // one dot.
        return null;
    }

    // Text as a string, an enum, a number or bool, or a type with an implicit conversion from one of those.
    static object Convert(string text, Type type)
    {
        if (type == typeof(string))
            return text;
        // Enum names match case-insensitively, so "Meal" parses as meal.
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        // A touch at "x,y" on the screen, as a drag or press hands it to its handler.
        if (type == typeof(UnityEngine.EventSystems.PointerEventData))
        {
            // A text without a comma throws IndexOutOfRangeException, which Execute reports. Only
            // the position of the event is set.
            string[] xy = text.Split(',');
            UnityEngine.EventSystems.PointerEventData pointer = new UnityEngine.EventSystems.PointerEventData(null);
            pointer.position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            return pointer;
        }
        // ChangeType with the invariant culture parses text such as "3", "0.5" or "true".
        if (type.IsPrimitive)
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        // The operator's own source type is converted first, by recursion, and the operator is
        // then applied to that value.
        MethodInfo implicitFrom = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type
            && (m.GetParameters()[0].ParameterType.IsPrimitive || m.GetParameters()[0].ParameterType == typeof(string)));
        if (implicitFrom != null)
            return implicitFrom.Invoke(null, new[] { Convert(text, implicitFrom.GetParameters()[0].ParameterType) });
        // Execute catches this and prints it as an error line.
        throw new ArgumentException("cannot convert '" + text + "' to " + type.Name);
    }

    static string Format(object value)
    {
        // A destroyed Unity object prints as "null", because its overloaded == reports it as null.
        if (value == null || value is UnityEngine.Object && (UnityEngine.Object)value == null)
            return "null";
        // Strings are handled before IEnumerable, which would otherwise print them as a list of
        // characters.
        if (value is string)
            return (string)value;
        if (value is UnityEngine.Object)
            return ((UnityEngine.Object)value).name;
        // Dictionaries are handled before IEnumerable and print as "{key: value, ...}", with keys
        // and values formatted recursively.
        if (value is IDictionary)
        {
            var dictionary = (IDictionary)value;
            return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(dictionary[k]))) + "}";
        }
        if (value is IEnumerable)
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        // The invariant culture keeps the decimal point a dot, so 1.5 prints as "1.5" under any
        // system locale.
        if (value is IFormattable)
            return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
        return value.ToString();
    }
}
