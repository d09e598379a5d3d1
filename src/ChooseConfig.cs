/*
 * Holds the XML-serializable choice config. ChooseConfigs wraps an array of ChooseConfigModel
 * entries, each with Id, Name, Description, MProperty and Target elements. ChooseItemsController
 * looks entries up by Id in Utils.chooseConfigs, and ChooseItem shows the Description.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class ChooseConfigs
{
    /// <summary>
    /// Each array entry is read and written as an unqualified element named MChooseConfigModels
    /// inside the array's element.
    /// </summary>
    [XmlArrayItem("MChooseConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public ChooseConfigModel[] ChooseConfigModels
    {
        get
        {
            return chooseConfigModels;
        }

        set
        {
            chooseConfigModels = value;
        }
    }

    private ChooseConfigModel[] chooseConfigModels;
}

[System.Serializable]
public class ChooseConfigModel
{
    /// <summary>
    /// Element names are set explicitly, so renaming a property alone does not change the XML it
    /// reads.
    /// </summary>
    [XmlElement(ElementName = "Id")]
    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    [XmlElement(ElementName = "Name")]
    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    [XmlElement(ElementName = "Description")]
    public string Description
    {
        get
        {
            return description;
        }

        set
        {
            description = value;
        }
    }

    [XmlElement(ElementName = "MProperty")]
    public string MProperty
    {
        get
        {
            return mProperty;
        }

        set
        {
            mProperty = value;
        }
    }

    /// <summary>
    /// Read as an integer, so non-numeric text in this element makes deserialization fail.
    /// </summary>
    [XmlElement(ElementName = "Target")]
    public int Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
        }
    }

    private string id;
    private string name;
    private string description;
    private string mProperty;
    private int target;
}
