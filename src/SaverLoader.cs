/*
 * Saves and restores editor levels as LVL.xml under persistentDataPath. Save writes one instance
 * element per registered SavableObj, and Load, run in Start, rebuilds each saved object from its
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

public class SaverLoader : MonoBehaviour {

    public List<SavableObj> objects = new List<SavableObj>();

    void Start()
    {
        Load();

    }
    public void Save()
    {
        XElement root = new XElement("root");

        foreach (var Item in objects)
        {
            root.Add(Item.GetElement());
        }
        XDocument doc = new XDocument(root);
        // Fully overwrites any earlier file; an empty list writes a bare root element.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "LVL.xml"), doc.ToString());
    }

    public void Load()
    {
        if(!File.Exists(Path.Combine(Application.persistentDataPath, "LVL.xml")))
        {
            return;
        }
        XDocument XDoc = XDocument.Load(Path.Combine(Application.persistentDataPath, "LVL.xml"));
        XElement root = XDoc.Element("root");
            // A file without a root element leaves root null, and GenerateScene then throws.
            GenerateScene(root);
    }

    private void GenerateScene(XElement root)
    {
        foreach(XElement instance in root.Elements("instance"))
        {
            Vector3 pos = Vector3.zero;
            Vector3 rot = Vector3.zero;
            // Invariant parsing matches the culture-independent form XAttribute writes for floats;
            // a missing attribute makes Attribute return null, and this line throws.
            pos.x = float.Parse(instance.Attribute("xP").Value, CultureInfo.InvariantCulture);
            pos.y = float.Parse(instance.Attribute("yP").Value, CultureInfo.InvariantCulture);
            pos.z = float.Parse(instance.Attribute("zP").Value, CultureInfo.InvariantCulture);

            rot.x = float.Parse(instance.Attribute("xR").Value, CultureInfo.InvariantCulture);
            rot.y = float.Parse(instance.Attribute("yR").Value, CultureInfo.InvariantCulture);
            rot.z = float.Parse(instance.Attribute("zR").Value, CultureInfo.InvariantCulture);

            // The element text is the resource path; a path with no matching resource yields null
            // and Instantiate throws. Rotation is applied after instantiation from the saved Euler
            // angles.
            GameObject LoadObj = Instantiate(Resources.Load<GameObject>(instance.Value), pos, Quaternion.identity);
            LoadObj.transform.eulerAngles = rot;
        }
    }
}
