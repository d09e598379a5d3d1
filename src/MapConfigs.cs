/*
 * Maps map definitions from XML: MapConfigs wraps a MapConfigModel array of MMapConfigModel
 * elements, and each model holds one map's id, names, picture names, description and numeric
 * settings. Unlike most models here, Id is an int, so a non-numeric Id fails the read. The classes
 * keep no logic and no links between fields; for example, nothing checks MinWayBlock against
 * MaxWayBlock.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class MapConfigs
{
	/// <summary>
	/// The property shares its name with the MapConfigModel type, which C# allows; the wrapper
	/// element is MapConfigModel and each child is MMapConfigModel.
	/// </summary>
	[XmlArrayItem("MMapConfigModel", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public MapConfigModel[] MapConfigModel {
        get {
            return this.mapConfigModel;
        }
        set {
            this.mapConfigModel = value;
        }
    }
    private MapConfigModel[] mapConfigModel;
}
[Serializable]
public class MapConfigModel {
    [XmlElement("Id")]
    public int Id {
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

    /// <summary>
    /// Pic_Name and Pic_thumb_Name map to elements with those exact underscored names.
    /// </summary>
    [XmlElement("Pic_Name")]
    public string Pic_Name {
        get {
            return this.pic_Name;
        }
        set {
            this.pic_Name = value;
        }
    }

    [XmlElement("Pic_thumb_Name")]
    public string Pic_thumb_Name {
        get {
            return this.pic_thumb_Name;
        }
        set {
            this.pic_thumb_Name = value;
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

    /// <summary>
    /// Size is kept as raw text with no parsing here.
    /// </summary>
    [XmlElement("Size")]
    public string Size {
        get {
            return this.size;
        }
        set {
            this.size = value;
        }
    }

    [XmlElement("Step")]
    public int Step {
        get {
            return this.step;
        }
        set {
            this.step = value;
        }
    }

    [XmlElement("TimeSphere")]
    public int TimeSphere {
        get {
            return this.timeSphere;
        }
        set {
            this.timeSphere = value;
        }
    }

    [XmlElement("Money")]
    public int Money {
        get {
            return this.money;
        }
        set {
            this.money = value;
        }
    }

    [XmlElement("SuccessNum")]
    public int SuccessNum {
        get {
            return this.successNum;
        }
        set {
            this.successNum = value;
        }
    }

    /// <summary>
    /// IsCanAI reads XML booleans, true/false or 1/0, and stays false when the element is absent.
    /// </summary>
    [XmlElement("IsCanAI")]
    public bool IsCanAI {
        get {
            return this.isCanAI;
        }
        set {
            this.isCanAI = value;
        }
    }

    [XmlElement("MinWayBlock")]
    public int MinWayBlock {
        get {
            return this.minWayBlock;
        }
        set {
            this.minWayBlock = value;
        }
    }

    [XmlElement("MaxWayBlock")]
    public int MaxWayBlock {
        get {
            return this.maxWayBlock;
        }
        set {
            this.maxWayBlock = value;
        }
    }

    /// <summary>
    /// MaxSingleTS and MaxMultiTS have no XmlElement attribute, yet as public read/write properties
    /// they still map to elements named MaxSingleTS and MaxMultiTS.
    /// </summary>
    public int MaxSingleTS {
        get {
            return this.maxSingleTS;
        }
        set {
            this.maxSingleTS = value;
        }
    }

    public int MaxMultiTS {
        get {
            return this.maxMultiTS;
        }
        set {
            this.maxMultiTS = value;
        }
    }

    [XmlElement("MaxPersonNum")]
    public int MaxPersonNum {
        get {
            return this.maxPersonNum;
        }
        set {
            this.maxPersonNum = value;
        }
    }

    [XmlElement("DiffNum")]
    public int DiffNum {
        get {
            return this.diffNum;
        }
        set {
            this.diffNum = value;
        }
    }
    /// <summary>
    /// Fields start at null, 0 or false and keep those values for any element the XML leaves out.
    /// </summary>
    private int id;
    private string name;
    private string pic_Name;
    private string pic_thumb_Name;
    private string description;
    private string size;
    private int step;
    private int timeSphere;
    private int money;
    private int successNum;
    private bool isCanAI;
    private int minWayBlock;
    private int maxWayBlock;
    private int maxSingleTS;
    private int maxMultiTS;
    private int maxPersonNum;
    private int diffNum;

}
