using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a test body in a fresh load of the game, the stand-ins and this assembly, so every
// singleton and static starts anew, as in a new run of the program.
public static class Sandbox
{
	class FreshContext : AssemblyLoadContext
	{
		readonly string folder = Path.GetDirectoryName(typeof(Sandbox).Assembly.Location);

		public FreshContext() : base(isCollectible: true) { }

		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(folder, name.Name + ".dll");
			if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name.StartsWith("xunit") || !File.Exists(path)) {
				return null;
			}
			return LoadFromAssemblyPath(path);
		}
	}

	public static string newPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	/// <summary>
	/// Runs body (a lambda that captures nothing) in a fresh program whose PlayerPrefs live in
	/// prefsFile (a new empty file when null), with random seed 1 and the English language.
	/// </summary>
	public static void run(Action body, string prefsFile = null)
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile ?? newPrefsFile());
		Environment.SetEnvironmentVariable("GAME_SEED", "1");
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "English");
		FreshContext context = new FreshContext();
		try {
			Assembly tests = context.LoadFromAssemblyPath(typeof(Sandbox).Assembly.Location);
			Type type = tests.GetType(body.Method.DeclaringType.FullName, true);
			object target = body.Method.IsStatic ? null : RuntimeHelpers.GetUninitializedObject(type);
			MethodInfo method = type.GetMethod(body.Method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			method.Invoke(target, null);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		} finally {
			context.Unload();
		}
	}
}
