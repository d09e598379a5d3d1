using System.Xml.Schema;
using System.Xml.Serialization;
[System.Serializable]
public class TipConfigs
{
    /// <summary>
    /// The wrapper is &lt;TipConfigModels&gt; and each item is also &lt;TipConfigModels&gt;, so
    /// the inner and outer tags share one name.
    /// </summary>
    [XmlArrayItem("TipConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public TipConfigModel[] TipConfigModels
    {
        get { return tipConfigModels; }
        set { tipConfigModels = value; }
    }
    TipConfigModel[] tipConfigModels;
}
