/*
 * Describes one game server as XML. Each public property maps to an element of the same name, and
 * XmlSerializer creates instances through the empty constructor. The entry keeps separate TCP and
 * UDP addresses and ports, plus player counts.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class ServerConfigModel
{
	string id;
	string name;
	string remoteTcpServerIp;
	string remoteUdpServerIp;
	int remoteServerPort;
	int udpRemotePort;
	int currentNum;
	int maxNum;

	/// <summary>
	/// XmlSerializer needs this public parameterless constructor to create instances when reading.
	/// </summary>
	public ServerConfigModel(){}

	[XmlElement("Id")]
	public string Id
	{
		get { return id; }
		set { id = value; }
	}

	[XmlElement("Name")]
	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	[XmlElement("RemoteTcpServerIp")]
	public string RemoteTcpServerIp
	{
		get { return remoteTcpServerIp; }
		set { remoteTcpServerIp = value; }
	}

	[XmlElement("RemoteUdpServerIp")]
	public string RemoteUdpServerIp
	{
		get { return remoteUdpServerIp; }
		set { remoteUdpServerIp = value; }
	}

	[XmlElement("RemoteServerPort")]
	public int RemoteServerPort
	{
		get { return remoteServerPort; }
		set { remoteServerPort = value; }
	}

	[XmlElement("UdpRemotePort")]
	public int UdpRemotePort
	{
		get { return udpRemotePort; }
		set { udpRemotePort = value; }
	}

	/// <summary>
	/// Players online; a negative number means the server is under maintenance.
	/// </summary>
	[XmlElement("CurrentNum")]
	public int CurrentNum
	{
		get { return currentNum; }
		set { currentNum = value; }
	}

	[XmlElement("MaxNum")]
	public int MaxNum
	{
		get { return maxNum; }
		set { maxNum = value; }
	}
}
