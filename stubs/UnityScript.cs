// Stand-in for the UnityScript/Boo runtime: the Array class, builtins and the dynamic helpers converted scripts call.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) InnerList.Add(o); }
		// A single enumerable argument is copied item by item, as new Array(someArray) does.
		public Array(params object[] items)
		{
			if (items != null && items.Length == 1 && items[0] is IEnumerable e && !(items[0] is string))
				foreach (object o in e) InnerList.Add(o);
			else if (items != null)
				InnerList.AddRange(items);
		}

		protected override void OnValidate(object value) { }

		public static implicit operator Array(System.Array a) { return a == null ? null : new Array((IEnumerable)a); }

		public int length { get { return InnerList.Count; } }

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public void Add(object value) { InnerList.Add(value); }
		public int push(object value) { InnerList.Add(value); return InnerList.Count; }
		public int Push(object value) { return push(value); }
		public object shift()
		{
			if (InnerList.Count == 0) return null;
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}
		public object Shift() { return shift(); }
		public int Unshift(object value) { InnerList.Insert(0, value); return InnerList.Count; }
		public void Sort() { InnerList.Sort(); }

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < InnerList.Count; i++)
				result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(InnerList[i], type), i);
			return result;
		}

		public override string ToString() { return string.Join(",", InnerList.Cast<object>()); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			string s = (value ?? "").Trim();
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			return (int)double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		public static int parseInt(float value) { return (int)value; }
		public static float parseFloat(string value) { return float.Parse((value ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture); }
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(int value) { return value; }
	}

	public static class UnityRuntimeServices
	{
		// A field or property by name; a GameObject without it answers for its first component that has it.
		public static object GetProperty(object target, string name)
		{
			if (target == null) throw new NullReferenceException("GetProperty '" + name + "' on null");
			if (TryGet(target, name, out object value)) return value;
			if (target is UnityEngine.GameObject go)
				foreach (UnityEngine.Component c in go.GetComponents<UnityEngine.Component>())
					if (TryGet(c, name, out value)) return value;
			throw new MissingMemberException(target.GetType().Name, name);
		}

		static bool TryGet(object target, string name, out object value)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (p != null && p.GetIndexParameters().Length == 0) { value = p.GetValue(target); return true; }
				FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (f != null) { value = f.GetValue(target); return true; }
			}
			value = null;
			return false;
		}

		// Calls the best-matching public method by name with the arguments' run-time types.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			if (target == null) throw new NullReferenceException("Invoke '" + name + "' on null");
			MethodInfo best = null;
			object[] bestArgs = null;
			int bestScore = -1;
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != name || ps.Length != args.Length || m.IsGenericMethodDefinition) continue;
				object[] converted = new object[args.Length];
				int score = 0;
				bool ok = true;
				for (int i = 0; i < ps.Length && ok; i++)
				{
					Type pt = ps[i].ParameterType;
					// Arguments are only matched by exact type or assignability and passed on
					// unconverted, so an int never reaches a float parameter; Boo's run-time
					// dispatch also promotes numbers when it picks an overload.
					if (args[i] != null && args[i].GetType() == pt) score += 2;
					else if (args[i] == null ? !pt.IsValueType : pt.IsInstanceOfType(args[i])) score += 1;
					else ok = false;
					converted[i] = args[i];
				}
				if (ok && score > bestScore) { best = m; bestArgs = converted; bestScore = score; }
			}
			if (best == null) throw new MissingMethodException(target.GetType().Name, name);
			try { return best.Invoke(target, bestArgs); }
			catch (TargetInvocationException ex) when (ex.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}
	}
}

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
		public Hash() { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool ToBool(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case UnityEngine.Object o: return o;
				case IConvertible c when IsNumber(value): return c.ToDouble(CultureInfo.InvariantCulture) != 0;
				default: return true;
			}
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if ((lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object))
				return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			if (lhs == null || rhs == null) return lhs == null && rhs == null;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return value.ToString();
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name);
		}

		static bool IsNumber(object v)
		{
			return v is int || v is float || v is double || v is long || v is short || v is byte || v is decimal || v is uint || v is ulong || v is sbyte || v is ushort;
		}
	}
}
