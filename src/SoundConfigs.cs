/*
 * Sound catalogue for XmlSerializer: MSoundConfigModels elements sit in a SoundConfigModels
 * wrapper, and each adds nothing to MerchaniseConfigModel's fields.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
[System.Serializable]
public class SoundConfigs
{
    [XmlArrayItem("MSoundConfigModels", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public SoundConfigModel[] SoundConfigModels
    {
        get { return soundConfigModels; }
        set { soundConfigModels = value; }
    }
    SoundConfigModel[] soundConfigModels;
}

[System.Serializable]
public class SoundConfigModel : MerchaniseConfigModel
{
}
