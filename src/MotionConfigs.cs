/*
 * Maps the motion list XML: MotionConfigs holds MMotionConfigModels entries, and MotionConfigModel
 * adds nothing to the fields it inherits from MerchaniseConfigModel.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class MotionConfigs
{
	[XmlArrayItem("MMotionConfigModels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public MotionConfigModel[] MotionConfigModels {
        get {
            return this.motionConfigModels;
        }
        set {
            this.motionConfigModels = value;
        }
    }
    private MotionConfigModel[] motionConfigModels;
}

[Serializable]
public class MotionConfigModel : MerchaniseConfigModel
{}
