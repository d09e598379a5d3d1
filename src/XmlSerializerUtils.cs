/*
 * Generic XmlSerializer helpers that write objects of the class's type T to XML files and read
 * them back, and turn objects into XML byte arrays and back from bytes or a stream. Every call
 * builds a new XmlSerializer for the type it handles. Each reader sets XmlResolver to null so the
 * parser does not resolve external references. The byte and stream methods declare their own T,
 * which hides the class's T, so they accept any reference type no matter how the helper class was
 * instantiated.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

public class XmlSerializerUtils<T>
{
	/// <summary>
	/// 保存Generic
	/// 
	/// </summary>
	/// <param name="obj">要保存的对象</param>
	/// <param name="filePath">文件路径</param>
	public void Serialize(T obj, string filePath)
	{
		// 创建xml序列化对象
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		// XmlTextWriter creates the file at filePath, or overwrites an existing one, and encodes
		// it as UTF-16 through Encoding.Unicode.
		XmlWriter writer = new XmlTextWriter(filePath, Encoding.Unicode);
		serializer.Serialize(writer, obj);
		writer.Close();

	}

	/// <summary>
	/// 读取对象序列化后的Xml文件
	/// </summary>
	/// <param name="filePath">要读取对象的Xml文件路径</param>
	/// <returns>读取生成的对象</returns>
	public T Deserialize(string filePath)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		XmlTextReader reader = new XmlTextReader(filePath);
		// A null resolver keeps the reader from fetching any external DTD or entity the file
		// names.
		reader.XmlResolver = null;
		T item = (T)serializer.Deserialize(reader);
		reader.Close();
		return item;
	}

	/// <summary>
	/// 序列化对象
	/// </summary>
	/// <param name="t">泛型对象</param>
	/// <returns>xml数据</returns>
	public byte[] SerializeObject<T>(T t) where T : class
	{
		//序列化对象数据
		byte[] _data = null;
		using (MemoryStream _stream = new MemoryStream())
		{
			Type type = typeof(T);
			XmlSerializer serializer = new XmlSerializer(type);

			serializer.Serialize(_stream, t);
			// ToArray copies the whole buffer whatever the stream Position is, so no rewind is
			// needed after Serialize.
			_data = _stream.ToArray();
		}

		return _data;
	}

	/// <summary>
	/// 反序列化对象
	/// </summary>
	/// <param name="buffer">xml数据</param>
	/// <returns>对象</returns>
	public T DeSerializeObject<T>(byte[] buffer) where T : class
	{
		T _obj = default(T);
		// The stream wraps the caller's byte array, and disposing it ends the read once
		// deserialization is done.
		using (MemoryStream _stream = new MemoryStream(buffer))
		{
			Type type = typeof(T);
			XmlSerializer serializer = new XmlSerializer(type);
			XmlTextReader reader = new XmlTextReader(_stream);
			reader.XmlResolver = null;
			_obj = serializer.Deserialize(reader) as T;
		}
		return _obj;
	}

	/// <summary>
	/// Reads from the stream's current position and never closes it, so the caller still owns the
	/// stream and must dispose it.
	/// </summary>
	public T DeSerializeObject<T>(Stream stream) where T : class
	{
		T _obj = default(T);
		Type type = typeof(T);
		XmlSerializer serializer = new XmlSerializer(type);
		XmlTextReader reader = new XmlTextReader(stream);
		reader.XmlResolver = null;
		_obj = serializer.Deserialize(reader) as T;
		return _obj;
	}
}
