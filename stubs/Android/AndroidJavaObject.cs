// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass): there is no device; each call is logged, calls that return a Java object give a new stand-in object, others give the type's default value.
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Debug.Log("Android: new " + className + Arguments(args));
		}

		// A Java class or a returned object: nothing is constructed, so nothing is logged.
		protected AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { Log("Call", methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			Log("Call", methodName, args);
			return Answer<T>(methodName + "()");
		}

		public void CallStatic(string methodName, params object[] args) { Log("CallStatic", methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log("CallStatic", methodName, args);
			return Answer<T>(methodName + "()");
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + m_ClassName + ".GetStatic " + fieldName);
			return Answer<T>(fieldName);
		}

		public void Dispose() { }

		public override string ToString() { return m_ClassName; }

		void Log(string kind, string methodName, object[] args)
		{
			Debug.Log("Android: " + m_ClassName + "." + kind + " " + methodName + Arguments(args));
		}

		T Answer<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(m_ClassName + "." + member, true);
			return default(T);
		}

		static string Arguments(object[] args)
		{
			if (args == null)
				return "()";
			return "(" + string.Join(", ", args.Select(a =>
				a == null ? "null" : a is string s ? "\"" + s + "\"" : System.Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
