// Stands in for Unity's AndroidJavaClass and AndroidJavaObject: calls by Java class name reach the C# stand-ins of the Android side in stubs/Android/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly object target;

		internal AndroidJavaObject(object target)
		{
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(target.GetType(), target, methodName, args);
		}

		public void Dispose()
		{
		}

		internal static object Invoke(Type type, object target, string name, object[] args)
		{
			MethodInfo method = type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance))
				.First(m => m.Name == name && m.GetParameters().Length == args.Length);
			return method.Invoke(target, args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray());
		}
	}

	public class AndroidJavaClass : IDisposable
	{
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> {
			{ "com.unity3d.player.UnityPlayer", typeof(AndroidSide.UnityPlayer) },
			{ "mp.MpUtils", typeof(AndroidSide.MpUtils) },
			{ "mp.unity3d.MpBridge", typeof(AndroidSide.MpBridge) },
		};
		readonly Type type;

		public AndroidJavaClass(string className)
		{
			type = classes[className];
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidJavaObject.Invoke(type, null, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)AndroidJavaObject.Invoke(type, null, methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			MemberInfo member = type.GetMember(fieldName, BindingFlags.Public | BindingFlags.Static)[0];
			object value = member is FieldInfo field ? field.GetValue(null) : ((PropertyInfo)member).GetValue(null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
		}

		public void Dispose()
		{
		}
	}
}
