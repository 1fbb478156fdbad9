// Stand-in for the game engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// the fields the scripts set, and a button whose onClick the host wires and calls.
using System;

namespace UnityEngine.UI
{
	public class RectTransform
	{
		public Vector2 sizeDelta;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public int resizeTextMaxSize;
		public bool resizeTextForBestFit;
		public HorizontalWrapMode horizontalOverflow;
	}

	public class Image : Behaviour
	{
		public Sprite overrideSprite;
		public RectTransform rectTransform = new RectTransform();
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public GameObject selectedObject;
	}
}
