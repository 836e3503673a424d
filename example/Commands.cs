// The start, part two: a player's input. A console host does Unity's part; this turns one command
// line into what a player's touch, the inspector, the keyboard or the Android plugin would do to the
// scene, and prints what it finds. Used by the host (a line from standard input) and by the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	// How `wait` passes time: the host keeps its real-time loop running; by default (tests) frames are
	// stepped fast, 20 ms each.
	public static Action<float> Wait = seconds =>
	{
		for(float t = 0; t < seconds; t += 0.02f)
			Engine.Frame(0.02f);
	};
	// How `quit` ends the device (the host exits after Application.Quit).
	public static Action Quit = Application.Quit;

	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch(words[0])
			{
			case "call": Call(args); break;
			case "set": Set(args[0], rest.Substring(args[0].Length).Trim()); break;
			case "click": Click(Find(rest)); break;
			case "toggle": Find(args[0]).GetComponent<UIToggle>().value = bool.Parse(args[1]); break;
			case "slide": Find(args[0]).GetComponent<UISlider>().value = float.Parse(args[1], CultureInfo.InvariantCulture); break;
			case "type": Find(args[0]).GetComponent<UILabel>().text = rest.Substring(args[0].Length).Trim(); break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
			case "gui": Engine.PressButton(rest); break;
			case "send":
				string[] send = rest.Split(' ', 3);
				Find(send[0]).SendMessage(send[1], send.Length > 2 ? send[2] : string.Empty);
				break;
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			case "quit": Quit(); break;
			default: Console.WriteLine("? commands: call set click toggle slide type key gui send wait show quit"); break;
			}
		}
		catch(Exception e)
		{
			// The game's own exceptions in full, as Unity logs them; a mistyped command in a line.
			if(e is TargetInvocationException && e.InnerException != null)
				Console.WriteLine("! " + e.InnerException);
			else
				Console.WriteLine("! " + words[0] + ": " + e.Message);
		}
	}

	// A button: a method of the scene's component of that type (or a static one); a field or
	// property without arguments is read.
	static void Call(string[] args)
	{
		Type type = TypeOf(args[0], out string name);
		string[] values = args.Skip(1).ToArray();
		MethodInfo method = type.GetMethods(Members).Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length == values.Length ? 0 : 1).FirstOrDefault();
		object result;
		if(method == null)
		{
			MemberInfo member = Member(type, name);
			result = member is FieldInfo field ? field.GetValue(Target(field.IsStatic, type)) : ((PropertyInfo)member).GetValue(Target(((PropertyInfo)member).GetMethod.IsStatic, type));
		}
		else
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] converted = new object[parameters.Length];
			for(int i = 0; i < parameters.Length; i++)
			{
				// The last string parameter takes the rest of the line.
				string value = i == parameters.Length - 1 && parameters[i].ParameterType == typeof(string) ? string.Join(" ", values.Skip(i)) : values.ElementAtOrDefault(i);
				converted[i] = i >= values.Length && parameters[i].HasDefaultValue ? parameters[i].DefaultValue : Convert(value, parameters[i].ParameterType);
			}
			object target = Target(method.IsStatic, type);
			result = method.Invoke(target, converted);
			if(result is IEnumerator routine && target is MonoBehaviour behaviour)
			{
				behaviour.StartCoroutine(routine);
				return;
			}
			if(method.ReturnType == typeof(void))
				return;
		}
		Console.WriteLine("= " + Text(result));
	}

	// The inspector: sets a field of the scene's component, or a static one.
	static void Set(string typeAndField, string value)
	{
		Type type = TypeOf(typeAndField, out string name);
		FieldInfo field = (FieldInfo)Member(type, name);
		field.SetValue(Target(field.IsStatic, type), Convert(value, field.FieldType));
	}

	// A touch: NGUI sends OnClick to the touched object (its UIEventListener and UIButton answer);
	// an object whose collider is off takes no touch.
	static void Click(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if(box != null && !box.enabled)
			Console.WriteLine("? " + go.name + " takes no touch (its collider is off)");
		else
			go.SendMessage("OnClick");
	}

	// The screen: the top-level screens and popups that are on, then every visible label and toggle.
	public static void Show()
	{
		Transform ui = GameObject.Find("UI Root").transform;
		List<string> screens = new List<string>();
		foreach(Transform t in ui)
			if(t.gameObject.activeSelf)
				screens.Add(t.name);
		Console.WriteLine("screens: " + string.Join(", ", screens));
		foreach(Transform t in ui)
			Print(t, string.Empty);
	}

	static void Print(Transform t, string path)
	{
		if(!t.gameObject.activeSelf)
			return;
		path += t.name;
		UILabel label = t.GetComponent<UILabel>();
		UIToggle toggle = t.GetComponent<UIToggle>();
		if(label != null && label.enabled && !string.IsNullOrEmpty(label.text) && label.alpha > 0)
			Console.WriteLine("  " + path + ": " + label.text.Replace("\n", " "));
		if(toggle != null)
			Console.WriteLine("  " + path + ": [" + (toggle.value ? "x" : " ") + "]");
		foreach(Transform child in t)
			Print(child, path + "/");
	}

	// The active object at the end of that path, as GameObject.Find; "path#n" takes the n-th match
	// (rows made from one prefab share their names).
	static GameObject Find(string path)
	{
		string[] parts = path.Split('#');
		List<GameObject> found = new List<GameObject>();
		foreach(GameObject root in Engine.Roots)
			Collect(root.transform, string.Empty, parts[0], found);
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		if(found.Count < n)
			throw new ArgumentException("no active object " + path);
		return found[n - 1];
	}

	static void Collect(Transform t, string parent, string path, List<GameObject> found)
	{
		if(!t.gameObject.activeSelf)
			return;
		string full = parent + t.name;
		if(full == path || full.EndsWith("/" + path))
			found.Add(t.gameObject);
		foreach(Transform child in t)
			Collect(child, full + "/", path, found);
	}

	// "Type.member": a type of the game's scripts or of the engine (the last dot splits).
	static Type TypeOf(string typeAndMember, out string member)
	{
		int dot = typeAndMember.LastIndexOf('.');
		string name = typeAndMember.Substring(0, dot);
		member = typeAndMember.Substring(dot + 1);
		foreach(Assembly assembly in new[] { typeof(Main).Assembly, typeof(GameObject).Assembly })
			foreach(Type type in assembly.GetTypes())
				if(type.FullName == name || type.Name == name)
					return type;
		throw new ArgumentException("no type " + name);
	}

	static MemberInfo Member(Type type, string name)
	{
		return type.GetMember(name, Members).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo) ?? throw new ArgumentException("no " + type.Name + "." + name);
	}

	// The scene's component of that type; an active one first (a TweenManager: the popup that is open).
	static Component Target(bool isStatic, Type type)
	{
		if(isStatic)
			return null;
		Component found = Scene.Components.Where(c => type.IsInstanceOfType(c) && c != null).OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if(found == null)
			throw new ArgumentException("no " + type.Name + " in the scene");
		return found;
	}

	static object Convert(string value, Type type)
	{
		if(type == typeof(string))
			return value;
		if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			IList list = (IList)Activator.CreateInstance(type);
			foreach(string item in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
				list.Add(Convert(item.Trim(), type.GetGenericArguments()[0]));
			return list;
		}
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static string Text(object value)
	{
		if(value is string || !(value is IEnumerable items))
			return "" + value;
		return string.Join(",", items.Cast<object>());
	}
}
