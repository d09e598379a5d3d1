/*
 * Sound effect catalogue read by XmlSerializer: a wrapper array of models that give each effect an
 * Id, Role, Name, Description, picture name, an int Price and a price type string.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

[System.Serializable]
public class SoundEffectConfigs
{
    /// <summary>
    /// Entries are MSoundEffectConfigModels elements inside a SoundEffectConfigModels wrapper, and
    /// a missing wrapper leaves the array null.
    /// </summary>
    [XmlArrayItem("MSoundEffectConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public SoundEffectConfigModel[] SoundEffectConfigModels
    {
        get { return soundEffectConfigModels; }
        set { soundEffectConfigModels = value; }
    }
    SoundEffectConfigModel[] soundEffectConfigModels;
}

[System.Serializable]
public class SoundEffectConfigModel
{
    [XmlElement("Id")]
    public string Id { get { return id; } set { id = value; } }
    private string id;
    [XmlElement("Role")]
    public string Role { get { return role; } set { role = value; } }
    private string role;
    [XmlElement("Name")]
    public string Name { get { return name; } set { name = value; } }
    private string name;
    [XmlElement("Description")]
    public string Description { get { return description; } set { description = value; } }
    private string description;
    [XmlElement("PicName")]
    public string PicName { get { return picName; } set { picName = value; } }
    private string picName;
    /// <summary>
    /// Must be a whole number in the XML. A missing Price stays 0, and text such as 9.5 makes
    /// deserialization fail.
    /// </summary>
    [XmlElement("Price")]
    public int Price { get { return price; } set { price = value; } }
    private int price;
    [XmlElement("MPriceType")]
    public string MPriceType { get { return mPriceType; } set { mPriceType = value; } }
    private string mPriceType;
}
