using System;
using System.Reflection;
using UnityEngine;

/// <summary>What the scene builders share: objects, buttons, labels, prefabs and blank fields.</summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	public static T Script<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent = null, string text = "")
	{
		var label = Script<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A button named after the handler it calls on target (release: a hold button's let-go handler).</summary>
	public static GameObject Button(string handler, MonoBehaviour target, GameObject parent = null, string release = null)
	{
		var go = Obj(handler, parent);
		go.AddComponent<UIButton>();
		var b = go.AddComponent<HostButton>();
		b.target = target;
		b.handler = handler;
		b.release = release;
		return go;
	}

	public static void Buttons(MonoBehaviour target, GameObject parent, params string[] handlers)
	{
		foreach (var h in handlers) Button(h, target, parent);
	}

	/// <summary>An object with an Animation whose clips are the given blank placeholders.</summary>
	public static GameObject Animated(string name, GameObject parent = null, params string[] clips)
	{
		var go = Obj(name, parent);
		var anim = go.AddComponent<Animation>();
		foreach (var c in clips) { var unused = anim[c]; }
		return go;
	}

	/// <summary>An effect prefab whose copies remove themselves after seconds.</summary>
	public static GameObject Effect(string name, float seconds)
	{
		var go = Obj(name);
		go.AddComponent<SelfDestroy>().destoryTime = seconds;
		return Prefab(go);
	}

	/// <summary>Makes go a prefab: an asset that is not in the scene.</summary>
	public static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

	/// <summary>Gives every public field of script that is still empty a blank object named after the field.</summary>
	public static T Fill<T>(T script) where T : Component
	{
		FillFields(script, "");
		return script;
	}

	static void FillFields(object owner, string prefix)
	{
		for (var type = owner.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				object value = f.GetValue(owner);
				var ft = f.FieldType;
				if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
				{
					var array = (Array)value ?? Array.CreateInstance(ft.GetElementType(), 0);
					for (int i = 0; i < array.Length; i++)
						if (!(array.GetValue(i) as UnityEngine.Object)) array.SetValue(Blank(ft.GetElementType(), prefix + f.Name + i), i);
					f.SetValue(owner, array);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
				{
					if (!(value as UnityEngine.Object)) f.SetValue(owner, Blank(ft, prefix + f.Name));
				}
				else if (value != null && ft.IsClass && ft != typeof(string) && ft.IsSerializable && !ft.IsArray)
					FillFields(value, prefix + f.Name + ".");
			}
	}

	static UnityEngine.Object Blank(Type type, string name)
	{
		if (type == typeof(GameObject)) return Obj(name);
		if (type == typeof(Transform)) return Obj(name).transform;
		if (typeof(Component).IsAssignableFrom(type)) return Obj(name).AddComponent(type);
		if (type == typeof(Texture)) type = typeof(Texture2D);
		var obj = type == typeof(Texture2D) ? new Texture2D(1, 1) : (UnityEngine.Object)Activator.CreateInstance(type);
		obj.name = name;
		return obj;
	}
}
