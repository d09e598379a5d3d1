/*
 * Maps the pet list XML: PetConfigs holds MPetConfigModels entries. Each PetConfigModel extends
 * the inherited merchandise fields with a position offset and a scale for each of three contexts:
 * shop, game and room. The offsets are nested MyVector3 elements and the scales are floats.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class PetConfigs
{
	[XmlArrayItem("MPetConfigModels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public PetConfigModel[] PetConfigModels {
        get {
            return this.petConfigModels;
        }
        set {
            this.petConfigModels = value;
        }
    }
    private PetConfigModel[] petConfigModels;
}
[Serializable]
public class PetConfigModel : MerchaniseConfigModel
{

    /// <summary>
    /// Each offset is a nested element with X, Y and Z children; if the element is missing the
    /// property stays null rather than a zero vector.
    /// </summary>
    [XmlElement("ShopOffset")]
    public MyVector3 ShopOffset {
        get {
            return this.shopOffset;
        }
        set {
            this.shopOffset = value;
        }
    }

    [XmlElement("GameOffset")]
    public MyVector3 GameOffset {
        get {
            return this.gameOffset;
        }
        set {
            this.gameOffset = value;
        }
    }

    [XmlElement("RoomOffset")]
    public MyVector3 RoomOffset {
        get {
            return this.roomOffset;
        }
        set {
            this.roomOffset = value;
        }
    }

    /// <summary>
    /// A missing scale element leaves the value at 0, not 1.
    /// </summary>
    [XmlElement("RoomScale")]
    public float RoomScale {
        get {
            return this.roomScale;
        }
        set {
            this.roomScale = value;
        }
    }

    [XmlElement("ShopScale")]
    public float ShopScale {
        get {
            return this.shopScale;
        }
        set {
            this.shopScale = value;
        }
    }

    [XmlElement("GameScale")]
    public float GameScale {
        get {
            return this.gameScale;
        }
        set {
            this.gameScale = value;
        }
    }
    private MyVector3 shopOffset;
    private MyVector3 gameOffset;
    private MyVector3 roomOffset;
    private float roomScale;
    private float shopScale;
    private float gameScale;
}
