// Stand-in for the Unity engine's UI components (UnityEngine.UI): a plain version that lets the
// game's scripts run. Not Unity itself; nothing is rendered.
using System;
using System.Collections;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Button : MonoBehaviour
	{
	}

	public class Slider : MonoBehaviour
	{
		float current;

		/// <summary>Called with the new value whenever it changes.</summary>
		public event Action<float> onValueChanged;

		public float value
		{
			get => current;
			set
			{
				if (current == value)
					return;
				current = value;
				onValueChanged?.Invoke(value);
			}
		}
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		int fade;

		/// <summary>Fades the CanvasRenderer of this object to the alpha over the duration.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
			StartCoroutine(Fade(++fade, GetComponent<CanvasRenderer>(), alpha, duration, ignoreTimeScale));

		IEnumerator Fade(int run, CanvasRenderer canvas, float alpha, float duration, bool ignoreTimeScale)
		{
			var (from, elapsed) = (canvas.GetAlpha(), 0f);
			while (elapsed < duration)
			{
				yield return null;
				if (run != fade)
					yield break;
				elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				canvas.SetAlpha(from + (alpha - from) * Math.Min(elapsed / duration, 1f));
			}
		}
	}
}
