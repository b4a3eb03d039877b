using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new player's first start: an empty event table, the default profile and a scene of its own,
// built by the start and past its first frame.
static class Fresh {
	// The shared state as a new player's first start loads it, kept to be put back before each test.
	static readonly Dictionary<FieldInfo, object> firstState = new[] { typeof(GameData), typeof(Player), typeof(Play), typeof(Store), typeof(Desc) }
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
		.ToDictionary(f => f, f => f.GetValue(null));

	public static GameScene Scene(bool hints = false, int width = 800, int height = 480) {
		PlayerPrefs.UseFile(null);
		MessengerInternal.eventTable.Clear();
		foreach (KeyValuePair<FieldInfo, object> f in firstState) {
			f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		}
		GameData.bDesc = hints;
		GameScene s = new GameScene(width, height);
		s.Run("wait 0");
		return s;
	}

	public static GameScene Store(string menuButton) {
		GameScene s = Scene();
		s.Run("tap " + menuButton);
		return s;
	}

	public static GameScene Playing() {
		GameScene s = Store("Map1");
		s.Run("tap Play");
		return s;
	}

	public static string Text(this GameScene s, string name) {
		return s.objects[name].GetComponent<UILabel>().text;
	}

	public static bool Shown(this GameScene s, string name) {
		return s.objects[name].active;
	}
}
