/*
 * Maps the prop card list XML: OtherPropCardConfigs holds MOtherPropCardConfigModel entries, and
 * OtherPropCardConfigModel adds nothing to the fields it inherits from MerchaniseConfigModel.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class OtherPropCardConfigs
{
	[XmlArrayItem("MOtherPropCardConfigModel", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public OtherPropCardConfigModel[] OtherPropCardConfigModels {
        get {
            return this.otherPropCardConfigModel;
        }
        set {
            this.otherPropCardConfigModel = value;
        }
    }
    private OtherPropCardConfigModel[] otherPropCardConfigModel;
}

[Serializable]
public class OtherPropCardConfigModel : MerchaniseConfigModel
{}
