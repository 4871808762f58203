// Stand-in for the Unity editor's build callbacks (UnityEditor, UnityEditor.Callbacks): the editor
// calls a [PostProcessBuild] method with the build target and the built project's path.
using System;
using System.Reflection;

namespace UnityEditor
{
	public enum BuildTarget { Android, iOS }

	internal static class EditorHost
	{
		/// <summary>As the editor does after a build: calls each [PostProcessBuild] method of the
		/// game's scripts (the Game assembly) with the build target and the built project's folder.</summary>
		internal static void PostProcessBuild(BuildTarget target, string path)
		{
			foreach (Type t in Assembly.Load("Game").GetTypes())
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.IsDefined(typeof(Callbacks.PostProcessBuildAttribute), false)) m.Invoke(null, new object[] { target, path });
		}
	}
}

namespace UnityEditor.Callbacks
{
	[AttributeUsage(AttributeTargets.Method)]
	public class PostProcessBuildAttribute : Attribute { }
}
