/*
 * Converts a spreadsheet to XML and reads that XML back into objects. LoadData, run from the
 * component's context menu, loads an .xlsx under Assets. It maps the columns to Datas' public
 * field names and saves StreamingAssets/ExcelData/GGG.xml, which Start reads back into the list.
 * The two GetDatas overloads share one parsing loop: one reads the XML from a file path, the other
 * from a TextAsset. Filling each object's fields is left to the caller's delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelOperation;
using System.Xml;
using System;
using System.IO;
using System.Reflection;

public class DataLoad : MonoBehaviour
{
    public List<Datas> list;
    void Start ( )
    {
        list = XmlOperation.GetDatas<Datas>(Application.streamingAssetsPath + "/ExcelData/GGG.xml" , (d,xle) =>
        {
            d.Id= (xle.GetAttribute("Id"));
            d.Name = (xle.GetAttribute("Name"));
        });
    }

    void Update ( )
    {

    }

    [ContextMenu("Load")]
    public void LoadData()
    {
        ExcelTable table = ExcelLoad.Load(Application.dataPath + "/ExcelData/GGG.xlsx");
        Debug.Log(table.RowCount);

        // Column i of each row is written under the i-th name returned here, so the spreadsheet's
        // column order must match this field order.
        XmlOperation.ToXML(table, PropertiesOperation.GetProperties(typeof(Datas)), "GGG");
    }
}

public class XmlOperation
{
    public static void ToXML(ExcelTable et, string[] properties , string fileName)
    {
        // An empty table writes no file and leaves any existing XML as it was.
        if (et.RowCount > 0)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement xList = doc.CreateElement("List");
            for (int j = 0, rowCount = et.RowCount; j < rowCount; j++)
            {
                XmlElement xData = doc.CreateElement("Data");
                ExcelRow row = et.GetRow(j);
                for (int i = 0, propCount = properties.Length; i < propCount; i++)
                {
                    ExcelColumn c = row.GetColumn(i);
                    // Example: with names {Id, Name} and a row whose first two cells hold 1 and
                    // Apple, this gives <Data Id="1" Name="Apple" />; cells past the name count
                    // are not read.
                    xData.SetAttribute(properties[i], c.columnData);
                }
                xList.AppendChild(xData);
            }
            doc.AppendChild(xList);

            string filePathStr = Application.streamingAssetsPath + "/ExcelData";
            // The folder is created if absent, so Save does not fail on a missing directory.
            if (!Directory.Exists(filePathStr))
            {
                Directory.CreateDirectory(filePathStr);
            }
            doc.Save(filePathStr + "/" + fileName + ".xml");
        }
    }

    /// <summary>
    /// The delegate receives a newly constructed T and its element and fills the fields in place;
    /// the new() constraint lets GetDatas create each T.
    /// </summary>
    public delegate void XmlAnalysis<T>(T t1 , XmlElement xle) where T : new();

    public static List<T> GetDatas<T> ( TextAsset tAsset , XmlAnalysis<T> callBack) where T : new ()
    {
        XmlDocument doc = new XmlDocument();
        XmlReader reader = XmlReader.Create( new StringReader(tAsset.text) );
        doc.Load( reader );
        // The XML must have a root named List; without one, SelectSingleNode returns null and
        // reading ChildNodes throws.
        XmlNodeList list = doc.SelectSingleNode( "List" ).ChildNodes;

        List<T> newList = new List<T>();
        // The loop starts at index 1, so the first child of List never becomes an item: a file
        // with n Data elements yields n-1 objects.
        for (int i = 1; i < list.Count; i++)
        {
            // The as cast yields null for non-element children such as comments, and that null
            // reaches the callback.
            XmlElement element = list[i] as XmlElement;
            T t = new T();
            callBack.Invoke(t, element);
            newList.Add(t);
        }
        return newList;
    }

    public static List<T> GetDatas<T>(string path, XmlAnalysis<T> callBack) where T : new()
    {
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps Load from fetching external DTDs or entities.
        doc.XmlResolver = null;

        doc.Load(path);
        XmlNodeList list = doc.SelectSingleNode("List").ChildNodes;

        List<T> newList = new List<T>();
        for (int i = 1; i < list.Count; i++)
        {
            XmlElement element = list[i] as XmlElement;
            T t = new T();
            callBack.Invoke(t, element);
            newList.Add(t);
        }
        return newList;
    }
}

public class PropertiesOperation
{
    public static string[] GetProperties(Type type)
    {
        List<string> list = new List<string>();
        // GetFields returns only public fields; their names become the XML attribute names.
        FieldInfo[] fis = type.GetFields();
        for (int i = 0; i < fis.Length; i++)
        {
            list.Add(fis[i].Name);
        }
        return list.ToArray();
    }
}

[Serializable]
public class TipData
{
    public int levelID;

    public string title;

    public string tips;
}

[Serializable]
public class Datas
{
    public string Id;

    public string Name;
}
