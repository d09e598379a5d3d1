/*
 * Role definitions loaded through XmlSerializer: RoleConfigs wraps an array of RoleConfigModel,
 * each carrying an id, name, default dress, motion and sound, description texts and a picture
 * name. Any missing element leaves the matching string null.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

public class RoleConfigs
{
    /// <summary>
    /// Items are MRoleConfigModels elements inside a RoleConfigModels wrapper element, and an
    /// absent wrapper leaves the array null.
    /// </summary>
    [XmlArrayItem("MRoleConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public RoleConfigModel[] RoleConfigModels
    {
        get { return roleConfigModels; }
        set { roleConfigModels = value; }
    }
    RoleConfigModel[] roleConfigModels;

}

[System.Serializable]
public class RoleConfigModel
{

    [XmlElement("RoleID")]
    public string RoleID { get { return roleID; } set { roleID = value; } }
    private string roleID;

    [XmlElement("Name")]
    public string Name { get { return name; } set { name = value; } }
    private string name;

    [XmlElement("DefaultDress")]
    public string DefaultDress { get { return defaultDress; } set { defaultDress = value; } }
    private string defaultDress;

    [XmlElement("DefaultMotion")]
    public string DefaultMotion { get { return defaultMotion; } set { defaultMotion = value; } }
    private string defaultMotion;

    /// <summary>
    /// Even without an attribute, XmlSerializer maps this public read/write property and uses
    /// DefaultSound as its element name.
    /// </summary>
    public string DefaultSound {get { return defaultSound; }set { defaultSound = value; }}
    private string defaultSound;

    [XmlElement("RoleDes")]
    public string RoleDes { get { return roleDes; } set { roleDes = value; } }
    private string roleDes;


    [XmlElement("SkillDes")]
    public string SkillDes { get { return skillDes; } set { skillDes = value; } }
    private string skillDes;

    [XmlElement("Pic")]
    public string Pic { get { return pic; } set { pic = value; } }
    private string pic;
}
