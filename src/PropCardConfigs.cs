/*
 * Prop card catalogue for XmlSerializer: a wrapper array of card models, each adding a buff id,
 * property and target type strings, a float Range and an int Strength to what
 * MerchaniseConfigModel declares.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

[System.Serializable]
public class PropCardConfigs
{
    /// <summary>
    /// Each entry is an MPropCardConfigModel element inside a PropCardConfigModels wrapper, and a
    /// null entry gets no xsi:nil marker.
    /// </summary>
    [XmlArrayItem("MPropCardConfigModel", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public PropCardConfigModel[] PropCardConfigModels
    {
        get { return propCardConfigModels; }
        set { propCardConfigModels = value; }
    }
    PropCardConfigModel[] propCardConfigModels;
}

[System.Serializable]
public class PropCardConfigModel : MerchaniseConfigModel
{
    [XmlElement("BuffId")]
    public string BuffId { get { return buffId; } set { buffId = value; } }
    private string buffId;

    [XmlElement("MPropCardProperty")]
    public string MPropCardProperty { get { return mPropCardProperty; } set { mPropCardProperty = value; } }
    private string mPropCardProperty;

    [XmlElement("MTargetType")]
    public string MTargetType { get { return mTargetType; } set { mTargetType = value; } }
    private string mTargetType;
    /// <summary>
    /// Read in XML's culture-independent number format, so 1.5 rather than 1,5; a missing Range
    /// stays 0.
    /// </summary>
    [XmlElement("Range")]
    public float Range { get { return range; } set { range = value; } }
    private float range;

    [XmlElement("Strength")]
    public int Strength { get { return strength; } set { strength = value; } }
    private int strength;
}
