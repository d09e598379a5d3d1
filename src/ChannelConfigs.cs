/*
 * Maps the channel list XML: ChannelConfigs wraps a ChannelConfigModel array whose items are
 * MChannelConfigModel elements, and each model carries an id, an index, a name and a player cap.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class ChannelConfigs
{
	[XmlArrayItem("MChannelConfigModel", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public ChannelConfigModel[] ChannelConfigModel {
        get {
            return this.channelConfigModel;
        }
        set {
            this.channelConfigModel = value;
        }
    }
    private ChannelConfigModel[] channelConfigModel;
}
[Serializable]
public class ChannelConfigModel
{
	[XmlElement("Id")]
	public string Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
	private string id;

	/// <summary>
	/// Index is a string here, unlike the int Index of other models, so no numeric parsing happens
	/// on read.
	/// </summary>
	[XmlElement("Index")]
	public string Index {
		get {
			return this.index;
		}
		set {
			this.index = value;
		}
	}
	private string index;

	[XmlElement("Name")]
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}
	private string name;

	[XmlElement("MaxPlayerNums")]
	public int MaxPlayerNums {
		get {
			return this.maxPlayerNums;
		}
		set {
			this.maxPlayerNums = value;
		}
	}
	private int maxPlayerNums;

	/// <summary>
	/// CurrentPlayerNums has no XmlElement attribute, but as a public read/write property
	/// XmlSerializer still maps it to an element of the same name.
	/// </summary>
	int currentPlayerNums;
	public int CurrentPlayerNums {
		get {
			return this.currentPlayerNums;
		}
		set {
			this.currentPlayerNums = value;
		}
	}
}
