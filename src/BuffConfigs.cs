/*
 * Holds buff definitions read from XML by XmlSerializer. BuffConfigs is the root, and its
 * MBuffConfigModels array collects one BuffConfigModel per entry. Each model is a flat set of
 * string and int values mapped to child elements of the same names. No logic runs here; the
 * classes only carry data between the XML and whatever reads the array.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class BuffConfigs
{
	/// <summary>
	/// With only XmlArrayItem set, the array is written as an element named after the property,
	/// MBuffConfigModels. Its children are each named MBuffConfigModel with no namespace
	/// qualification, and a child with any other name is not read into the array.
	/// </summary>
	[XmlArrayItem("MBuffConfigModel", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public BuffConfigModel[] MBuffConfigModels {
        get {
            return this.buffConfigModels;
        }
        set {
            this.buffConfigModels = value;
        }
    }
    private BuffConfigModel[] buffConfigModels;
}

[Serializable]
public class BuffConfigModel {
	
	[XmlElement("Id")]
    public string Id {
        get {
            return this.id;
        }
        set {
            this.id = value;
        }
    }

	[XmlElement("Name")]
    public string Name {
        get {
            return this.name;
        }
        set {
            this.name = value;
        }
    }

	[XmlElement("PicName")]
    public string PicName {
        get {
            return this.picName;
        }
        set {
            this.picName = value;
        }
    }

	[XmlElement("MProperty")]
    public string MProperty {
        get {
            return this.mProperty;
        }
        set {
            this.mProperty = value;
        }
    }

	/// <summary>
	/// Index, Strength and KeepTime are ints, so their element text must parse as a whole number or
	/// deserialization fails; when the element is absent the value stays 0.
	/// </summary>
	[XmlElement("Index")]
    public int Index {
        get {
            return this.index;
        }
        set {
            this.index = value;
        }
    }

	[XmlElement("Category")]
    public string Category {
        get {
            return this.category;
        }
        set {
            this.category = value;
        }
    }

	[XmlElement("Strength")]
    public int Strength {
        get {
            return this.strength;
        }
        set {
            this.strength = value;
        }
    }

	[XmlElement("Description")]
    public string Description {
        get {
            return this.description;
        }
        set {
            this.description = value;
        }
    }

	[XmlElement("ScreenDescription")]
    public string ScreenDescription {
        get {
            return this.screenDescription;
        }
        set {
            this.screenDescription = value;
        }
    }

	[XmlElement("KeepTime")]
    public int KeepTime {
        get {
            return this.keepTime;
        }
        set {
            this.keepTime = value;
        }
    }

	[XmlElement("State")]
    public string State {
        get {
            return this.state;
        }
        set {
            this.state = value;
        }
    }

	[XmlElement("FxId")]
    public string FxId {
        get {
            return this.fxId;
        }
        set {
            this.fxId = value;
        }
    }
    /// <summary>
    /// Backing fields keep their default null or 0 for any element the XML omits.
    /// </summary>
    private string id;
    private string name;
    private string picName;
    private string mProperty;
    private int index;
    private string category;
    private int strength;
    private string description;
    private string screenDescription;
    private int keepTime;
    private string state;
    private string fxId;
}
