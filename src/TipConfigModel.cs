/*
 * Holds one tip string that XmlSerializer reads and writes as a Tip element.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class TipConfigModel
{
    private string tip;
    public TipConfigModel() { }

    [XmlElement("Tip")]
    public string Tip
    {
        get { return tip; }
        set { this.tip = value; }
    }
}
