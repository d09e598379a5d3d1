/*
 * One button fetches a version XML file from a local HTTP server and logs CurVersion for each
 * VersionConfigModel entry after deserializing into VersionConfigs. GetResponse waits for the
 * reply inside OnGUI, so the frame does not finish until the response arrives, and any network or
 * parse exception propagates out of OnGUI.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using System.IO;

public class testseralizewebxml : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"往网络获取版本"))
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://127.0.0.1:8080/testxml/version.xml");
            using (Stream stream = request.GetResponse().GetResponseStream())
            {
                XmlSerializer xmlSearializer = new XmlSerializer(typeof(VersionConfigs));
                XmlReaderSettings settings = new XmlReaderSettings();
                // Turning off DTD processing and clearing the resolver stop the reader from
                // expanding document type definitions or fetching external resources that the XML
                // refers to.
                settings.ProhibitDtd = true;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    VersionConfigs vc = xmlSearializer.Deserialize(reader) as VersionConfigs;
                    foreach (VersionConfigModel vcm in vc.VersionConfigModel)
                    {
                        Debug.Log(vcm.CurVersion);
                    }
                }
            }
        }
    }
}
