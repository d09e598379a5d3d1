/*
 * Maps face entries from XML: FaceConfigs wraps a FaceConfigModel array whose items are
 * MFaceConfigModel elements, and each model holds an id plus integer timing and frame-layout
 * values read from same-named child elements.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class FaceConfigs
{
	[XmlArrayItem("MFaceConfigModel", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public FaceConfigModel[] FaceConfigModels {
        get {
            return this.faceConfigModel;
        }
        set {
            this.faceConfigModel = value;
        }
    }
    private FaceConfigModel[] faceConfigModel;
}

[Serializable]
public class FaceConfigModel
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

		[XmlElement("TotalWaitTime")]
    public int TotalWaitTime {
        get {
            return this.totalWaitTime;
        }
        set {
            this.totalWaitTime = value;
        }
    }

		/// <summary>
		/// The element is spelled ColoumSize, so the XML must use that exact spelling; a
		/// differently spelled element is skipped and the value stays 0.
		/// </summary>
		[XmlElement("ColoumSize")]
    public int ColoumSize {
        get {
            return this.coloumSize;
        }
        set {
            this.coloumSize = value;
        }
    }

		[XmlElement("RowSize")]
    public int RowSize {
        get {
            return this.rowSize;
        }
        set {
            this.rowSize = value;
        }
    }

		/// <summary>
		/// TotalFrames and FramesPerSecond are independent ints; nothing here checks them against
		/// ColoumSize times RowSize or against zero.
		/// </summary>
		[XmlElement("TotalFrames")]
    public int TotalFrames {
        get {
            return this.totalFrames;
        }
        set {
            this.totalFrames = value;
        }
    }

		[XmlElement("FramesPerSecond")]
    public int FramesPerSecond {
        get {
            return this.framesPerSecond;
        }
        set {
            this.framesPerSecond = value;
        }
    }
    private string id;
    private int totalWaitTime;
    private int coloumSize;
    private int rowSize;
    private int totalFrames;
    private int framesPerSecond;
}
