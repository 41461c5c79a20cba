// Stand-in for the Unity engine's Android bridge (not a device): only the phone's gallery that MissingCoinzScreen calls.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static int picked;

		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		/// <summary>The phone's gallery: on a later frame the listener gets the next picture of the
		/// GALLERY_DIR folder; with no picture there it never answers.</summary>
		public void CallStatic(string methodName, params object[] args)
		{
			if (methodName != "GetImageFromGallery") return;
			string dir = Environment.GetEnvironmentVariable("GALLERY_DIR");
			string[] pictures = dir != null && Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
			if (pictures.Length == 0) return;
			Array.Sort(pictures);
			string path = pictures[picked++ % pictures.Length];
			AndroidJavaProxy listener = (AndroidJavaProxy)args[1];
			Engine.Later(() => listener.Invoke("onResult", new object[] { path }));
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		/// <summary>A Java call on the interface runs the C# method of the same name.</summary>
		public virtual object Invoke(string methodName, object[] args)
		{
			return GetType().GetMethod(methodName).Invoke(this, args);
		}
	}
}
