// Stand-in for the Unity engine's UI components and scene loading (not the engine): only what the scripts call.

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class RawImage : Component
	{
		public Texture texture;
	}

	public class InputField : Component
	{
		/// <summary>The Text child that shows what was typed.</summary>
		public Text textComponent;

		public string text
		{
			get { return textComponent.text; }
			set { textComponent.text = value; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Drops the scene's objects and has the host build the named one.</summary>
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
