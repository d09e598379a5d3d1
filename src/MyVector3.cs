/*
 * Carries three floats read from X, Y and Z child elements, giving the XML a plain vector shape
 * for the pet offsets.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class MyVector3
{
	[XmlElement("X")]
	public float X {
		get {
			return this.x;
		}
		set {
			this.x = value;
		}
	}
	private float x;

	[XmlElement("Y")]
	public float Y {
		get {
			return this.y;
		}
		set {
			this.y = value;
		}
	}
	private float y;

	[XmlElement("Z")]
	public float Z {
		get {
			return this.z;
		}
		set {
			this.z = value;
		}
	}
	private float z;
}
