/*
 * Deep-copies an object by writing it through a DataContractSerializer into memory and reading it
 * back, so the copy holds only what the type's data contract serializes.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

public static class CloneExtension
{
	/// <summary>
	/// A deep copy through the object's data contract.
	/// </summary>
	public static T Clone<T>(this T source)
	{
		var serializer = new DataContractSerializer(typeof(T));
		using (var stream = new MemoryStream())
		{
			serializer.WriteObject(stream, source);
			// Rewinds the stream so the reader starts at the written data rather than at its end.
			stream.Position = 0;
			using (var reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max))
				return (T)serializer.ReadObject(reader);
		}
	}
}
