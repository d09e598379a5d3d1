/*
 * Maps payment options from XML: PayConfigs wraps a PayConfigModel array of MPayConfigModels
 * elements, each pairing an index and id with a price and a diamond count.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class PayConfigs
{
	[XmlArrayItem("MPayConfigModels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public PayConfigModel[] PayConfigModels {
        get {
            return this.payConfigModels;
        }
        set {
            this.payConfigModels = value;
        }
    }
    private PayConfigModel[] payConfigModels;
}
[Serializable]
public class PayConfigModel
{
	[XmlElement("Index")]
    public int Index {
        get {
            return this.index;
        }
        set {
            this.index = value;
        }
    }

	[XmlElement("Id")]
    public string Id {
        get {
            return this.id;
        }
        set {
            this.id = value;
        }
    }

	/// <summary>
	/// Price is a float parsed with invariant culture, so the XML needs a decimal point, as in
	/// 0.99; Index and DiamondNum must be whole numbers.
	/// </summary>
	[XmlElement("Price")]
    public float Price {
        get {
            return this.price;
        }
        set {
            this.price = value;
        }
    }

	[XmlElement("DiamondNum")]
    public int DiamondNum {
        get {
            return this.diamondNum;
        }
        set {
            this.diamondNum = value;
        }
    }
    private int index;
    private string id;
    private float price;
    private int diamondNum;
}
