/*
 * Loads startup configuration from three XML files in the streaming assets folder into AppData,
 * and writes user settings back to the persistent folder. Awake starts StartPush, which waits for
 * App's gmState to reach PushConfig. PushInitConfig then reads IP.xml, User.xml and skill.xml one
 * after another and sets gmState to PushConfigFinish once all three are parsed. SaveUserXml can be
 * called later to store AppData's current user values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MyFramework;

public class ConfigData : MonoSingleton<ConfigData>
{
    public string InitStreamPath()
    {
        return Application.streamingAssetsPath;
    }

    public string InitPersistentPath()
    {
        return Application.persistentDataPath;
    }

    void Awake()
    {
      
        // Runs as a coroutine, so the waiting and loading do not block Awake.
        StartCoroutine("StartPush");
    }

    IEnumerator StartPush()
    {
        // Checked every frame until something else sets the state to PushConfig.
        yield return new WaitUntil(() =>
        {
            return MonoSingleton<App>.Instance().gmState == GameState.PushConfig;
        });
        MonoSingleton<App>.Instance().gmState = GameState.PushConfig;
        StartCoroutine("PushInitConfig");
    }

    IEnumerator PushInitConfig()
    {

        string xmlPath = InitStreamPath()+"/IP.xml";

        // WWW can read streaming assets on platforms where they sit inside the app package rather
        // than as plain files.
        WWW www = new WWW(xmlPath);
        yield return new WaitUntil(() =>
        {
            return www.isDone;
        });

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(XmlReader.Create(new StringReader(www.text)));

        // SelectSingleNode returns null if the root Con is missing, which throws here; with
        // several children, the last child's ip and port win.
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Con").ChildNodes;
        foreach (XmlElement xl in nodeList)
        {
            MonoSingleton<AppData>.Instance().gsIP = xl.GetAttribute("ip");
            // GetAttribute returns an empty string for a missing attribute, and int.Parse throws
            // on it, which ends the coroutine before PushConfigFinish is set.
            MonoSingleton<AppData>.Instance().gsPost = int.Parse(xl.GetAttribute("port"));

        }

        Debug.Log("gsIP: "+ MonoSingleton<AppData>.Instance().gsIP);
        Debug.Log("gsPost: " + MonoSingleton<AppData>.Instance().gsPost);

        //User

         xmlPath = InitStreamPath()+"/User.xml";

        www = new WWW(xmlPath);
        yield return new WaitUntil(() =>
        {
            return www.isDone;
        });

        xmlDoc = new XmlDocument();
        xmlDoc.Load(XmlReader.Create(new StringReader(www.text)));

        nodeList = xmlDoc.SelectSingleNode("User").ChildNodes;
        foreach (XmlElement xl in nodeList)
        {
            MonoSingleton<AppData>.Instance().Username = xl.GetAttribute("name");
            MonoSingleton<AppData>.Instance().Password = xl.GetAttribute("pwd");
            // first is parsed as an integer too, so it fails the same way when it is missing or
            // not numeric.
            MonoSingleton<AppData>.Instance().bFirst = int.Parse(xl.GetAttribute("first"));

        }

        Debug.Log("Username: " + MonoSingleton<AppData>.Instance().Username);
        Debug.Log("Password: ******");
        Debug.Log("bFirst: " + MonoSingleton<AppData>.Instance().bFirst);


        //技能
        xmlPath = InitStreamPath() + "/skill.xml";

        www = new WWW(xmlPath);
        yield return new WaitUntil(() =>
        {
            return www.isDone;
        });

        xmlDoc = new XmlDocument();
        xmlDoc.Load(XmlReader.Create(new StringReader(www.text)));

        nodeList = xmlDoc.SelectSingleNode("Skill").ChildNodes;
        // A fresh list, so skills from any earlier load are dropped.
        MonoSingleton<AppData>.Instance().skillsConfig = new List<AppData.Skill>();
        foreach (XmlElement xl in nodeList)
        {
            AppData.Skill sc=new AppData.Skill();
            sc.sid= xl.GetAttribute("sid");
            sc.sname = xl.GetAttribute("sname");
            sc.time = xl.GetAttribute("time");
            // Split on commas: a value of a,b gives two entries, and a value with no comma gives a
            // one-element array.
            sc.element = xl.GetAttribute("element").Split(',');

            MonoSingleton<AppData>.Instance().skillsConfig.Add(sc);

        }
        // Marks that AppData now holds the IP, user and skill values.
        MonoSingleton<App>.Instance().gmState = GameState.PushConfigFinish;

    }


    public void SaveUserXml()
    {
        // Takes AppData's values at the moment of the call.
        StartCoroutine(SaveUser(MonoSingleton<AppData>.Instance().Username, MonoSingleton<AppData>.Instance().Password, MonoSingleton<AppData>.Instance().bFirst));
    }



    /// <summary>
    /// Writes User.xml in the persistent path; until one is saved there, the streaming copy loaded at
    /// startup is read as its template.
    /// </summary>
    IEnumerator SaveUser(string name,string pwd,int bfirst)
    {
        string savePath = InitPersistentPath() + "/User.xml";

        WWW www = new WWW(File.Exists(savePath) ? "file://" + savePath : InitStreamPath() + "/User.xml");
        yield return new WaitUntil(() =>
        {
            return www.isDone;
        });

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(XmlReader.Create(new StringReader(www.text)));

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("User").ChildNodes;
        // Every child of User gets the same three values.
        foreach (XmlElement xl in nodeList)
        {
            xl.SetAttribute("name",name);
            xl.SetAttribute("pwd",pwd);
            xl.SetAttribute("first", bfirst.ToString());
        }
       
        // Writes the changed document to the persistent path.
        xmlDoc.Save(savePath);

    }
}
