// Stand-in for the engine's UI package (UnityEngine.UI) and its events: the members the scripts
// and the console start call. Nothing is drawn; the start's show command prints these values.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Toggle : Behaviour
	{
		bool on = true;
		public readonly Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		/// <summary>
		/// A change calls the listeners, as a tap on the toggle does.
		/// </summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T arg)
		{
			foreach (Action<T> listener in listeners.ToArray())
			{
				listener(arg);
			}
		}
	}
}
