/*
 * Test button handler that writes a fixed string as UTF-8 to a text file in the data folder,
 * creating the file first if it is absent.
 */
using UnityEngine;
using System.IO;
using LitJson;
using System.Text;

public class LanguageTest : MonoBehaviour
{
    public GameObject text;
    void Awake()
    {

    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Onclick()
    {
        string path = Application.dataPath + "\\" + "1111.txt";
        if (!File.Exists(path))
        {
            File.Create(path).Dispose();
        }
        File.WriteAllText(path, "111111111111111111111111", Encoding.UTF8);
    }
}
