// Stand-in for the Unity engine's Android bridge: AndroidJavaClass/AndroidJavaObject dispatch by reflection to
// C# stand-ins marked [JavaClass("java.class.Name")]; there is no Java.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	// Marks a C# class (in the stubs, or in any assembly built against them) as the stand-in for a Java class.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute {
		public string Name { get; private set; }
		public JavaClassAttribute(string name) { Name = name; }
	}

	public static class AndroidJNI {
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject {
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		static Dictionary<string, Type> registry;
		static Dictionary<Type, object> statics = new Dictionary<Type, object>();
		internal Type type;
		internal object target;
		internal string className;

		internal static void Reset() { registry = null; statics.Clear(); }

		static Type Lookup(string className) {
			if (registry == null) {
				registry = new Dictionary<string, Type>();
				foreach (Type t in Host.StubTypes()) {
					JavaClassAttribute a = t.GetCustomAttribute<JavaClassAttribute>();
					if (a != null) registry[a.Name] = t;
				}
			}
			Type found;
			if (registry.TryGetValue(className, out found)) return found;
			// In this stub an unknown class logs an error and leaves the object inert, so calls
			// return null or default. Unity instead throws an AndroidJavaException.
			Debug.LogError("AndroidJavaObject: java class " + className + " not found (no stand-in)");
			return null;
		}

		// The one instance of a class that receives its static calls (made once per Host.Reset).
		static object StaticInstance(Type t) {
			object o;
			if (t == null || t.IsAbstract) return null;
			if (!statics.TryGetValue(t, out o)) statics[t] = o = Activator.CreateInstance(t, true);
			return o;
		}

		protected AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			type = Lookup(className);
			if (type == null) return;
			args = (args ?? new object[0]).Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a).ToArray();
			ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(c => c.GetParameters().Length == args.Length);
			target = ctor != null ? ctor.Invoke(Args(ctor.GetParameters(), args)) : Activator.CreateInstance(type, true);
		}
		internal AndroidJavaObject(object target) {
			this.target = target;
			type = target.GetType();
			JavaClassAttribute a = type.GetCustomAttribute<JavaClassAttribute>();
			className = a != null ? a.Name : type.FullName;
		}
		internal void BecomeClass(string className) {
			this.className = className;
			type = Lookup(className);
			target = StaticInstance(type);
		}

		public void Call(string methodName, params object[] args) { Invoke(target, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Return<T>(Invoke(target, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(StaticInstance(type), methodName, args); }
		public T GetStatic<T>(string fieldName) { return Return<T>(GetMember(StaticInstance(type), fieldName)); }

		object Invoke(object on, string name, object[] args) {
			if (type == null) return null;
			args = args ?? new object[0];
			// Picks the first method with the same name and argument count, ignoring argument
			// types, whereas Unity looks the method up by a JNI signature built from the
			// arguments. In this stub a missing method logs an error and returns null instead of
			// throwing.
			MethodInfo m = type.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length && (x.IsStatic || on != null));
			if (m == null) { Debug.LogError("AndroidJavaObject: no method " + name + " with " + args.Length + " arguments in " + className); return null; }
			try { return m.Invoke(m.IsStatic ? null : on, Args(m.GetParameters(), args)); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); return null; }
		}

		static object[] Args(ParameterInfo[] ps, object[] args) {
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				object a = args[i];
				Type pt = ps[i].ParameterType;
				if (a is AndroidJavaObject && !pt.IsInstanceOfType(a)) a = ((AndroidJavaObject)a).target;
				if (a != null && !pt.IsInstanceOfType(a) && a is IConvertible) a = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture);
				result[i] = a;
			}
			return result;
		}

		object GetMember(object on, string name) {
			if (type == null) return null;
			FieldInfo f = type.GetField(name, All);
			if (f != null) return f.GetValue(f.IsStatic ? null : on);
			PropertyInfo p = type.GetProperty(name, All);
			if (p != null) return p.GetValue(p.GetGetMethod(true).IsStatic ? null : on);
			Debug.LogError("AndroidJavaObject: no field " + name + " in " + className);
			return null;
		}

		static T Return<T>(object r) {
			if (typeof(T) == typeof(AndroidJavaObject)) return r == null ? default(T) : (T)(object)(r as AndroidJavaObject ?? new AndroidJavaObject(r));
			if (r == null) return default(T);
			if (r is T) return (T)r;
			return (T)Convert.ChangeType(r, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { BecomeClass(className); }
	}
}
