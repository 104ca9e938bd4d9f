// Stand-in for Unity's UI, TextMesh Pro and Cinemachine: plain components that hold what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		/// <summary>
		/// Gives null when no RectTransform was added, while in Unity a UI object's transform is
		/// itself its RectTransform.
		/// </summary>
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new();
			public void AddListener(Action call) => calls.Add(call);
			public void RemoveAllListeners() => calls.Clear();
			public void Invoke() { foreach (Action call in calls.ToList()) call(); }
		}
	}
}

namespace TMPro
{
	public class TMP_Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}

namespace Unity.Cinemachine
{
	public class CinemachineCamera : Behaviour
	{
		public int Priority;
	}
}
