using System;
using System.Reflection;
using System.Runtime.Serialization;

/// <summary>
/// Binds the types of a saved game to this build's assembly, whatever assembly version wrote them.
/// </summary>
public sealed class CustomSerializationBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		return Type.GetType(typeName + ", " + Assembly.GetExecutingAssembly().FullName) ?? Type.GetType(typeName + ", " + assemblyName);
	}
}
