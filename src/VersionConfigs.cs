/*
 * Root XML-serializable config holding an array of VersionConfigModel entries, each written as a
 * VersionConfigModels item, plus an AppstoreUrl string element; XmlSerializer fills both through
 * the public setters.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class VersionConfigs
{
	VersionConfigModel[] versionConfigModel;
	string appstoreUrl;

	public VersionConfigs(){}

	[XmlArrayItemAttribute("VersionConfigModels", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)] 
	public VersionConfigModel[] VersionConfigModel 
	{
		get { return versionConfigModel; }
		set { versionConfigModel = value; }
	}

	[XmlElement("AppstoreUrl")]
	public string AppstoreUrl 
	{
		get { return appstoreUrl; }
		set { appstoreUrl = value; }
	}
}
