/*
 * Player save data shaped for XmlSerializer: Money and Diamond ints plus an array of props cards,
 * each a name paired with a count.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

[System.Serializable] 
public class PlayerConfigs{
   [XmlElement("Money")]
    public int Money { get { return money; } set { money = value; } }
    private int money;
    [XmlElement("Diamond")]
    public int Diamond { get { return diamond; } set { diamond = value; } }
    private int diamond;

    /// <summary>
    /// Items nest inside an outer PropsCards element, and a missing array reads back as null.
    /// </summary>
    [XmlArrayItem("PropsCards", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public PropsCard[] PropsCards
    {
        get { return propsCards; }
        set { propsCards = value; }
    }
    PropsCard[] propsCards;
    public class PropsCard
    {
        public string name;
        public int number;
    }
 }
