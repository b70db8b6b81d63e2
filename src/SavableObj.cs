/*
 * Registers this object with the scene's SaverLoader while in the Redactor scene, unregisters it
 * on destroy, and serializes it as an instance element.
 */
using UnityEngine;
using System.Xml.Linq;

public class SavableObj : MonoBehaviour {
    public string MyName;
    private SaverLoader SvLd;
    // Use this for initialization
    void Start ()
    {
        if(Application.loadedLevelName == "Redactor")
        {
            SvLd = FindObjectOfType<SaverLoader>();
            SvLd.objects.Add(this);
        }
    }

    void OnDestroy()
    {
        // Uses the same scene check as Start, so only registered objects are removed.
        if (Application.loadedLevelName == "Redactor")
        {
            SvLd.objects.Remove(this);
        }
    }

    public XElement GetElement()
    {
        XAttribute xP = new XAttribute("xP", transform.localPosition.x);
        XAttribute yP = new XAttribute("yP", transform.localPosition.y);
        XAttribute zP = new XAttribute("zP", transform.localPosition.z);
        XAttribute xR = new XAttribute("xR", transform.eulerAngles.x);
        XAttribute yR = new XAttribute("yR", transform.eulerAngles.y);
        XAttribute zR = new XAttribute("zR", transform.eulerAngles.z);

        // MyName becomes the element text, which the loader passes to Resources.Load as a path;
        // position is local, rotation is world Euler angles.
        XElement instance = new XElement("instance",MyName, xP, yP, zP, xR, yR, zR);
        return instance;
    }
}
