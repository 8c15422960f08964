// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the called members only;
// nothing is drawn, the host lists what would show.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		event UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { if (listeners != null) listeners(); }
	}

	public class UnityEvent<T>
	{
		event UnityAction<T> listeners;

		public void AddListener(UnityAction<T> call) { listeners += call; }
		public void Invoke(T arg) { if (listeners != null) listeners(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Sprite : Object
	{
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>
	/// Setting value to another option fires onValueChanged, as the engine's dropdown does.
	/// </summary>
	public class Dropdown : Behaviour
	{
		int selected;

		public class OptionData
		{
			public string text;
		}

		public List<OptionData> options = new List<OptionData>();
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();

		public int value
		{
			get { return selected; }
			set
			{
				if (value == selected) return;
				selected = value;
				onValueChanged.Invoke(value);
			}
		}

		public void RefreshShownValue() { Debug.Log("Dropdown " + name + " shows " + options[selected].text); }
	}
}
