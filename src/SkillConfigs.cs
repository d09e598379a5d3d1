/*
 * Skill effect settings for XmlSerializer: each SkillConfigModel ties an Id to five string Fx
 * names, namely MyselfFx, TrailFx, BehurtFx, RoadFx and BuffFx.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
[System.Serializable]
public class SkillConfigs
{
    /// <summary>
    /// Item elements reuse the wrapper's name, so each entry appears as a SkillConfigModels element
    /// nested inside the SkillConfigModels element.
    /// </summary>
    [XmlArrayItem("SkillConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public SkillConfigModel[] SkillConfigModels
    {
        get { return skillConfigModels; }
        set { skillConfigModels = value; }
    }
    SkillConfigModel[] skillConfigModels;
}

[System.Serializable]
public class SkillConfigModel
{
    /// <summary>
    /// Nothing here makes Id unique, so duplicate ids load as separate entries.
    /// </summary>
    [XmlElement("Id")]
    public string Id { get { return id; } set { id = value; } }
    private string id;
    [XmlElement("MyselfFx")]
    public string MyselfFx { get { return myselfFx; } set { myselfFx = value; } }
    private string myselfFx;
    [XmlElement("TrailFx")]
    public string TrailFx { get { return trailFx; } set { trailFx = value; } }
    private string trailFx;
    [XmlElement("BehurtFx")]
    public string BehurtFx { get { return behurtFx; } set { behurtFx = value; } }
    private string behurtFx;

    [XmlElement("RoadFx")]
    public string RoadFx { get { return roadFx; } set { roadFx = value; } }
    private string roadFx;
    [XmlElement("BuffFx")]
    public string BuffFx { get { return buffFx; } set { buffFx = value; } }
    private string buffFx;
}
