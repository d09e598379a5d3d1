/*
 * Maps the dress list XML: DressConfigs holds DressConfigModel entries named MDressConfigModels,
 * and each entry inherits every merchandise field from MerchaniseConfigModel and adds animation
 * details.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class DressConfigs
{
	[XmlArrayItem("MDressConfigModels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public DressConfigModel[] DressConfigModels {
        get {
            return this.dressConfigModels;
        }
        set {
            this.dressConfigModels = value;
        }
    }
    private DressConfigModel[] dressConfigModels;
}

[Serializable]
public class DressConfigModel : MerchaniseConfigModel
{
	/// <summary>
	/// HasAnimation must read as an XML boolean, true/false or 1/0; AnimationName and BoneName are
	/// plain strings and stay null when absent.
	/// </summary>
	[XmlElement("HasAnimation")]
    public bool HasAnimation {
        get {
            return this.hasAnimation;
        }
        set {
            this.hasAnimation = value;
        }
    }

	[XmlElement("AnimationName")]
    public string AnimationName {
        get {
            return this.animationName;
        }
        set {
            this.animationName = value;
        }
    }

	[XmlElement("BoneName")]
    public string BoneName {
        get {
            return this.boneName;
        }
        set {
            this.boneName = value;
        }
    }
    private bool hasAnimation;
    private string animationName;
    private string boneName;
}
