/*
 * XML-serializable data that maps each element id to a bone name; BoneConfigs holds the array of
 * BoneConfigModel entries that XmlSerializer reads or writes.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class BoneConfigs
{
    private BoneConfigModel[] boneConfigModels;

    /// <summary>
    /// Each array entry is read and written as an unqualified element named MBoneConfigModels.
    /// </summary>
    [XmlArrayItem("MBoneConfigModels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public BoneConfigModel[] BoneConfigModels
    {
        get
        {
            return this.boneConfigModels;
        }
        set
        {
            this.boneConfigModels = value;
        }
    }

}

[Serializable]
public class BoneConfigModel
{
    private string elementId;
    private string boneName;

    [XmlElement("ElementId")]
    public string ElementId
    {
        get
        {
            return elementId;
        }
        set { elementId = value; }
    }

    [XmlElement("BoneName")]
    public string BoneName
    {
        get
        {
            return boneName;
        }
        set { boneName = value; }
    }
}
