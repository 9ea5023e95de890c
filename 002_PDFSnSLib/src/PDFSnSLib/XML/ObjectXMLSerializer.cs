/*
 * Writes an object of T to a file and reads it back, either as XML through XmlSerializer or in
 * binary through BinaryFormatter, in a plain file or in an isolated store. Each public Load and
 * Save overload fixes the format, the extra XML types and the store, then hands off to a private
 * helper. The helper opens the stream, builds the serializer and closes the stream when its using
 * block ends. Where no format is given, XML is used, and binary reads pass through TypesOfTBinder.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.IsolatedStorage;

namespace PDFSnSLib.XML
{
	public static class ObjectXMLSerializer<T> where T:class
	{
		/// <summary>
		/// Lets a binary file name only types of T's own assembly and plain values and collections
		/// of the framework; any other type in it is refused before an object of it is made.
		/// </summary>
		private sealed class TypesOfTBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Passing false makes an unknown type come back as null instead of throwing, so it
				// falls through to the refusal below.
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				// The && binds tighter than ||, so any type from T's assembly passes whatever its
				// kind. A type from the assembly that holds object passes only as one of the
				// listed kinds, so a List<int> passes by its namespace. A type from any other
				// assembly never passes.
				if (type != null && (type.Assembly == typeof(T).Assembly || type.Assembly == typeof(object).Assembly
					&& (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal)
						|| type.IsArray || type.Namespace == "System.Collections.Generic")))
					return type;
				throw new SerializationException("A " + typeof(T).Name + " file can't hold the type " + typeName + ".");
			}
		}

		/// <summary>
		/// Both binary reading and binary writing open the file with OpenOrCreate, so a missing
		/// file is created rather than reported.
		/// </summary>
		private static FileStream CreateFileStream(IsolatedStorageFile isolatedStorageFile, string fileName)
		{
			FileStream stream = null;
			if (isolatedStorageFile != null)
				stream = new IsolatedStorageFileStream(fileName, FileMode.OpenOrCreate, isolatedStorageFile	);
			else
				stream = new FileStream(fileName, FileMode.OpenOrCreate);
			
			return stream;
		}

		private static T LoadFromBinaryFormat(string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			T retVal = default(T);
			using(FileStream  stream = CreateFileStream(isolatedStorageFile, fileName))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// The binder must be set before Deserialize, because it is asked about each type
				// as it is read, before any object of that type is made.
				formatter.Binder = new TypesOfTBinder();
				// The as cast yields null instead of throwing when the file holds an object that
				// is not a T.
				retVal = formatter.Deserialize(stream) as T;
			}
			return retVal;
		}

		private static T LoadFromDocumentFormat(Type[] extraTypes, string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			T retVal = default(T);
			// The reader opens with FileMode.Open, so a missing file throws here rather than being
			// created.
			using(TextReader reader = CreateTextReader(isolatedStorageFile, fileName))
			{
				XmlSerializer serializer = CreateXmlSerializer(extraTypes);
				retVal = serializer.Deserialize(reader) as T;
			}
			return retVal;
		}

		private static TextReader CreateTextReader(IsolatedStorageFile isolatedStorageFile, string fileName)
		{
			TextReader reader = null;
			if (isolatedStorageFile != null)
				reader = new StreamReader(new IsolatedStorageFileStream(fileName, FileMode.Open, isolatedStorageFile));
			else
				reader = new StreamReader(fileName);
			
			return reader;
		}

		private static TextWriter CreateTextWriter(IsolatedStorageFile isolatedStorageFile, string fileName)
		{
			TextWriter writer = null;
			if (isolatedStorageFile != null)
				writer = new StreamWriter(new IsolatedStorageFileStream(fileName, FileMode.Create, isolatedStorageFile	), Encoding.Unicode);
			
			else
				writer = new StreamWriter(fileName, false, Encoding.Unicode);
			
			return writer;
		}

		/// <summary>
		/// Extra types let the XML carry subtypes that T's members do not name. A file written with
		/// some extra types can only be read back by passing the same types again.
		/// </summary>
		private static XmlSerializer CreateXmlSerializer(Type[] extraTypes)
		{
			Type type = typeof(T);
			XmlSerializer serializer = null;
			if (extraTypes != null)
				serializer = new XmlSerializer(type, extraTypes);
			
			else
				serializer = new XmlSerializer(type);
			
			return serializer;
		}

		private static void SaveToDocumentFormat(T classToSerialize, Type[] extraTypes, string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			using(TextWriter writer = CreateTextWriter(isolatedStorageFile, fileName))
			{
				XmlSerializer serializer = CreateXmlSerializer(extraTypes);
				serializer.Serialize(writer, classToSerialize);
			}
		}

		private static void SaveToBinaryFormat(T classToSerialize, string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			using(FileStream  stream = CreateFileStream(isolatedStorageFile, fileName))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// No binder is set on writing, so a graph holding types the binder refuses saves
				// without error but then fails to load.
				formatter.Serialize(stream, classToSerialize);
			}
		}

		public static T Load(string fileName)
		{
			return LoadFromDocumentFormat(null, fileName, null);
		}

		public static T Load(string fileName, SerializedFormat formatType)
		{
			T retVal = default(T);
			switch (formatType)
			{
				case SerializedFormat.Binary:
					retVal = LoadFromBinaryFormat(fileName, null);
					break;
				// The default label falls into the Document case, so any value other than Binary
				// loads as XML.
				default:
				case SerializedFormat.Document:
					retVal = LoadFromDocumentFormat(null, fileName, null);				
					break;
			}
			return retVal;
		}

		public static T Load(string fileName, Type[] extraTypes)
		{
			return LoadFromDocumentFormat(extraTypes, fileName, null);
		}

		/// <summary>
		/// The isolated store takes the place of the file system, and fileName is then looked up
		/// inside that store.
		/// </summary>
		public static T Load(string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			return LoadFromDocumentFormat(null, fileName, isolatedStorageFile);
		}

		public static T Load(string fileName, IsolatedStorageFile isolatedStorageFile, SerializedFormat formatType)
		{
			T retVal = default(T);
			switch (formatType)
			{
				case SerializedFormat.Binary:
					retVal = LoadFromBinaryFormat(fileName, isolatedStorageFile);
					break;
				default:
				case SerializedFormat.Document:
					retVal = LoadFromDocumentFormat(null, fileName, isolatedStorageFile);
					break;
			}
			return retVal;
		}

		public static T Load(string fileName, IsolatedStorageFile isolatedStorageFile, Type[] extraTypes)
		{
			return LoadFromDocumentFormat(extraTypes, fileName, isolatedStorageFile);
		}

		public static void Save(T classToSerialize, string fileName)
		{
			SaveToDocumentFormat(classToSerialize, null, fileName, null);
		}

		public static void Save(T classToSerialize, string fileName, SerializedFormat formatType)
		{
			switch (formatType)
			{
				case SerializedFormat.Binary:
					SaveToBinaryFormat(classToSerialize, fileName, null);
					break;
				// As with Load, any format value other than Binary is saved as XML.
				default:
				case SerializedFormat.Document:
					SaveToDocumentFormat(classToSerialize, null, fileName, null);
					break;
			}
		}
		public static void Save(T classToSerialize, string fileName, Type[] extraTypes)
		{
			SaveToDocumentFormat(classToSerialize, extraTypes, fileName, null);
		}

		public static void Save(T classToSerialize, string fileName, IsolatedStorageFile isolatedStorageFile)
		{
			SaveToDocumentFormat(classToSerialize, null, fileName, isolatedStorageFile);
		}

		public static void Save(T classToSerialize, string fileName, IsolatedStorageFile isolatedStorageFile, SerializedFormat formatType)
		{
			switch (formatType)
			{
				case SerializedFormat.Binary:
					SaveToBinaryFormat(classToSerialize, fileName, isolatedStorageFile);
					break;
				default:
				case SerializedFormat.Document:
					SaveToDocumentFormat(classToSerialize, null, fileName, isolatedStorageFile);
					break;
			}
		}

		/// <summary>
		/// Loading this file back needs the same store and the same extraTypes.
		/// </summary>
		public static void Save(T classToSerialize, string fileName, IsolatedStorageFile isolatedStorageFile, Type[] extraTypes)
		{
			SaveToDocumentFormat(classToSerialize, extraTypes, fileName, isolatedStorageFile);
		}
	}
}
