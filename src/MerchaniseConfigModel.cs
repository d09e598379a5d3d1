/*
 * Holds the merchandise fields shared by the dress, motion, prop card and pet entries read from
 * XML. Those models derive from this class, so their entries carry these elements ahead of their
 * own. All values are strings except the Prices and Days int arrays, and nothing here relates or
 * validates them.
 */
using System;
using System.Xml.Serialization;
[Serializable]
public class MerchaniseConfigModel
{
	[XmlElement("Id")]
    public string Id {
        get {
            return this.id;
        }
        set {
            this.id = value;
        }
    }
    
    [XmlElement("Role")]
    public string Role {
        get {
            return this.role;
        }
        set {
            this.role = value;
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
    /// BigCategroy, Categroy and DetailCategroy use this spelling in their element names, so the
    /// XML must match it exactly.
    /// </summary>
    [XmlElement("BigCategroy")]
    public string BigCategroy {
        get {
            return this.bigCategroy;
        }
        set {
            this.bigCategroy = value;
        }
    }

    [XmlElement("Categroy")]
    public string Categroy {
        get {
            return this.categroy;
        }
        set {
            this.categroy = value;
        }
    }

    [XmlElement("DetailCategroy")]
    public string DetailCategroy {
        get {
            return this.detailCategroy;
        }
        set {
            this.detailCategroy = value;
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

    [XmlElement("PicName")]
    public string PicName {
        get {
            return this.picName;
        }
        set {
            this.picName = value;
        }
    }

    /// <summary>
    /// Prices is an element named Prices whose int children are each named MPrices; Days works the
    /// same way with MDays children. Nothing here requires the two arrays to have the same length.
    /// </summary>
    [XmlArrayItem("MPrices", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public int[] Prices {
        get {
            return this.prices;
        }
        set {
            this.prices = value;
        }
    }

    [XmlArrayItem("MDays", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public int[] Days {
        get {
            return this.days;
        }
        set {
            this.days = value;
        }
    }

    /// <summary>
    /// ShelvesTime is read as plain text with no date parsing.
    /// </summary>
    [XmlElement("ShelvesTime")]
    public string ShelvesTime {
        get {
            return this.shelvesTime;
        }
        set {
            this.shelvesTime = value;
        }
    }

    [XmlElement("MPriceType")]
    public string MPriceType {
        get {
            return this.mPriceType;
        }
        set {
            this.mPriceType = value;
        }
    }
    private string id;
    private string role;
    private string name;
    private string bigCategroy;
    private string categroy;
    private string detailCategroy;
    private string description;
    private string picName;
    private int[] prices;
    private int[] days;
    private string shelvesTime;
    private string mPriceType;
}
