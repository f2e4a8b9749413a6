// The host: builds the scene, then reads typed lines until the end of input and prints the screen
// after each one. "NAME METHOD [ARG...]" calls METHOD on the object named NAME (on one of its
// components, public or not, or on the GameObject itself); "wait SECONDS" advances the clock.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build comes first so the objects exist and have had OnEnable; the screen is printed once before
/// any input and again after every non-blank line, whether the command worked or failed.
/// </summary>
static class Program
{
	static void Main ()
	{
		Scene.Build ();
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Runs of spaces act as one separator, so a line of only spaces is skipped with no
			// reprint.
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Input from a file or pipe isn't shown on the console, so it is echoed here to keep
			// each screen under the command that produced it.
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			try {
				// A command with too few words, such as a bare "wait", throws
				// IndexOutOfRangeException here, and the catch below reports it like any other
				// failure.
				if (words [0] == "wait")
					Engine.Advance (float.Parse (words [1], CultureInfo.InvariantCulture));
				else
					Call (words [0], words [1], words.Skip (2).ToArray ());
			} catch (Exception e) {
				// Invoke wraps whatever the called method throws in a TargetInvocationException,
				// so the inner message is shown; a parse or index error has no inner exception and
				// shows its own message.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Print ();
		}
	}

	static void Call (string name, string method, string[] args)
	{
		var o = GameObject.Find (name);
		if (o == null) {
			Console.WriteLine ("no object named " + name);
			return;
		}
		// Transform comes first, since the GameObject constructor adds it, then the other
		// components in the order they were added, then the object itself; the first match wins,
		// so a component method hides a GameObject method with the same name and count.
		foreach (var target in o.GetComponents<Component> ().Cast<object> ().Append (o)) {
			var found = Engine.FindMethod (target, method, args.Length);
			if (found != null) {
				var types = found.GetParameters ().Select (p => p.ParameterType).ToArray ();
				// Enum arguments are parsed by member name or number; all others go through
				// Convert, so "0.5" becomes 0.5f for a float, and a type that Convert can't reach
				// fails into the catch in Main.
				found.Invoke (target, args.Select ((arg, i) => types [i].IsEnum ? Enum.Parse (types [i], arg) : Convert.ChangeType (arg, types [i], CultureInfo.InvariantCulture)).ToArray ());
				return;
			}
		}
		Console.WriteLine (name + " has no method " + method + " taking " + args.Length + " argument(s)");
	}

	/// <summary>The renderer's stand-in: each object active in the hierarchy, indented under its parent.</summary>
	static void Print ()
	{
		Console.WriteLine ("----");
		foreach (var root in Engine.Roots)
			Print (root, 0);
	}

	static void Print (GameObject o, int depth)
	{
		// A hidden object is skipped along with its whole subtree, so what prints is exactly what
		// is active in the hierarchy.
		if (!o.activeSelf)
			return;
		Console.WriteLine (new string (' ', 2 * depth) + o.name + string.Concat (o.GetComponents<Component> ().Select (Describe)));
		foreach (Transform child in o.transform)
			Print (child.gameObject, depth + 1);
	}

	static string Describe (Component c)
	{
		switch (c) {
		case UILabel label:
			return " \"" + label.text + "\"" + Tint (label);
		case UISprite sprite:
			return " fill " + Number (sprite.fillAmount) + (sprite.spriteName == "" ? "" : " sprite " + sprite.spriteName) + Tint (sprite);
		case Animation animation:
			return string.Concat (animation.Cast<AnimationState> ().Where (s => s.enabled).Select (s => " playing " + s.name + " speed " + Number (s.speed)));
		case CarSpecs car:
			return " colour " + car.mymaterial.color + " decal power " + Number (car.mymaterial.GetFloat ("_decalPower")) + " decal colour " + car.mymaterial.GetColor ("_DecalColor") + " decal " + car.mymaterial.GetTexture ("_DecalTex")?.name;
		case GameData data:
			return " silver " + data.CurrentCoins + " gold " + data.CurrentGoldCoins + " bonus races " + data.PowerBonusCount;
		case MenuManager menu:
			return " menu " + menu.currentmenuindex + " from " + menu.recentmenuindex;
		case MeterScript meter:
			return " padelShift " + meter.padelShift + " isAccel " + meter.isAccel + " isTriggered " + meter.isTriggered;
		case MyBossSpecifications level:
			return level.isAmLocked ? " locked" : " unlocked";
		default:
			return "";
		}
	}

	static string Tint (UIWidget widget)
	{
		return widget.color.Equals (new Color (1f, 1f, 1f)) ? "" : " colour " + widget.color;
	}

	static string Number (float value)
	{
		// Up to three decimals with trailing zeros dropped: 0.5 prints 0.5, 1 prints 1, and
		// 0.33333 prints 0.333.
		return value.ToString ("0.###", CultureInfo.InvariantCulture);
	}
}
