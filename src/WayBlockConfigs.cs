/*
 * Way block definitions for XmlSerializer: WayBlockConfigs wraps an array of models, each giving a
 * block an Id, Name, Category, BuffId, Description, property string, int Strength, AddType and
 * FxId.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
[System.Serializable]
public class WayBlockConfigs
{
    /// <summary>
    /// Entries are MWayBlockConfigModels elements inside a WayBlockConfigModels wrapper, and null
    /// entries get no xsi:nil marker when written.
    /// </summary>
    [XmlArrayItem("MWayBlockConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public WayBlockConfigModel[] WayBlockConfigModels
    {
        get { return wayBlockConfigModels; }
        set { wayBlockConfigModels = value; }
    }
    WayBlockConfigModel[] wayBlockConfigModels;
}

[System.Serializable]
public class WayBlockConfigModel
{
    [XmlElement("Id")]
    public string Id { get { return id; } set { id = value; } }
    private string id;
    [XmlElement("Name")]
    public string Name { get { return name; } set { name = value; } }
    private string name;
    [XmlElement("Category")]
    public string Category { get { return category; } set { category = value; } }
    private string category;
    /// <summary>
    /// BuffId and FxId are plain strings, and nothing here checks that they name an existing buff
    /// or effect.
    /// </summary>
    [XmlElement("BuffId")]
    public string BuffId { get { return buffId; } set { buffId = value; } }
    private string buffId;
    [XmlElement("Description")]
    public string Description { get { return description; } set { description = value; } }
    private string description;

    [XmlElement("MWayBlockProperty")]
    public string MWayBlockProperty { get { return mWayBlockProperty; } set { mWayBlockProperty = value; } }
    private string mWayBlockProperty;
    /// <summary>
    /// Parsed as a whole int, and an absent Strength stays 0.
    /// </summary>
    [XmlElement("Strength")]
    public int Strength { get { return strength; } set { strength = value; } }
    private int strength;
    [XmlElement("AddType")]
    public string AddType { get { return addType; } set { addType = value; } }
    private string addType;
    [XmlElement("FxId")]
    public string FxId { get { return fxId; } set { fxId = value; } }
    private string fxId;
}
