// Stand-in for Unity's Java bridge (AndroidJavaClass/AndroidJavaObject): there is no Java side, so
// every call is logged as "[Android] ..." and nothing runs. A call returning an AndroidJavaObject
// returns a new stand-in object; any other return is the type's default.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string javaName;

		internal AndroidJavaObject(string javaName)
		{
			this.javaName = javaName;
		}

		public void Call(string methodName, params object[] args)
		{
			Log(javaName + "." + methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			Console.WriteLine("[Android] " + javaName + "." + fieldName);
			return Result<T>(javaName + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(javaName + "." + methodName, args);
			return Result<T>(javaName + "." + methodName + "()");
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			return javaName;
		}

		static T Result<T>(string javaName)
		{
			if(typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(javaName);
			return default(T);
		}

		static void Log(string what, object[] args)
		{
			string list = args == null ? "" : string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()));
			Console.WriteLine("[Android] " + what + "(" + list + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
			Console.WriteLine("[Android] class " + className);
		}
	}
}
