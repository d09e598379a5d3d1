/*
 * XML-serializable version entry holding a float CurVersion element and a string array whose items
 * are written as unqualified, non-nillable MFiles elements.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class VersionConfigModel
{
	float curVersion;
	string[] files;
	
	public VersionConfigModel(){}
	
	[XmlElement("CurVersion")]
	public float CurVersion
	{
		get { return curVersion; }
		set { curVersion = value; }
	}
	
	[XmlArrayItemAttribute("MFiles", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)] 
	public string[] Files 
	{
		get { return files; }
		set { files = value; }
	}
}
