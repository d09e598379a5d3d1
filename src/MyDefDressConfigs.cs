/*
 * Maps one XML record of four dress-related strings. Unlike the other config roots it holds no
 * array, and each value is kept as raw text with no parsing or cross-checking between them.
 */
using System;
using System.Xml.Serialization;
[Serializable]
public class MyDefDressConfigs
{
    [XmlElement("DressCategory")]
    public string DressCategory {
        get {
            return this.dressCategory;
        }
        set {
            this.dressCategory = value;
        }
    }

    [XmlElement("AllDress")]
    public string AllDress {
        get {
            return this.allDress;
        }
        set {
            this.allDress = value;
        }
    }

    [XmlElement("EquipDress")]
    public string EquipDress {
        get {
            return this.equipDress;
        }
        set {
            this.equipDress = value;
        }
    }

    [XmlElement("UsedDress")]
    public string UsedDress {
        get {
            return this.usedDress;
        }
        set {
            this.usedDress = value;
        }
    }
    /// <summary>
    /// Each field stays null when its element is missing.
    /// </summary>
    private string dressCategory;
    private string allDress;
    private string equipDress;
    private string usedDress;
}
