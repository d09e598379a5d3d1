using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// The server list read from the web host's server.xml. XmlSerializer needs the public
/// parameterless constructor and writes only the public properties.
/// </summary>
[System.Serializable]
public class ServerConfigs
{
	ServerConfigModel[] serverConfigModel;

	public ServerConfigs(){}

	/// <summary>
	/// Items appear as &lt;ServerConfigModels&gt; elements inside a &lt;ServerConfigModel&gt;
	/// wrapper named after the property.
	/// </summary>
	[XmlArrayItemAttribute("ServerConfigModels", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)] 
	public ServerConfigModel[] ServerConfigModel 
	{
		get { return serverConfigModel; }
		set { serverConfigModel = value; }
	}
}
