// Stands in for the GoKit tween library (not in the tree): GoMemberAccessor, the reflection behind the named-property tweens.
using System;
using System.Reflection;

/// <summary>
/// Reads and writes a named property or field of a given type on an object, looked up through its class and
/// base classes, public or not.
/// </summary>
internal sealed class GoMemberAccessor
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	readonly PropertyInfo property;
	readonly FieldInfo field;

	GoMemberAccessor(PropertyInfo property, FieldInfo field)
	{
		this.property = property;
		this.field = field;
	}

	/// <summary>Null if the object has no readable and writable member of that name and type.</summary>
	internal static GoMemberAccessor Find(object target, string name, Type valueType)
	{
		if (target == null || string.IsNullOrEmpty(name))
			return null;
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var p = type.GetProperty(name, Flags);
			if (p != null && p.PropertyType == valueType && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
				return new GoMemberAccessor(p, null);
			var f = type.GetField(name, Flags);
			if (f != null && f.FieldType == valueType && !f.IsInitOnly && !f.IsLiteral)
				return new GoMemberAccessor(null, f);
		}
		return null;
	}

	internal object Get(object target)
	{
		return property != null ? property.GetValue(target, null) : field.GetValue(target);
	}

	internal void Set(object target, object value)
	{
		if (property != null)
			property.SetValue(target, value, null);
		else
			field.SetValue(target, value);
	}
}
