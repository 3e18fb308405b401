/*
 * Checks two editor components against files and objects built inside the test. One test writes a
 * minimal spreadsheet through WriteXlsx into a temporary project folder and has DataLoad convert
 * it to XML under StreamingAssets. It then activates the object, steps a frame and expects only
 * the data rows in its list. The other builds a small UI tree and checks that ToolsList hands one
 * font to a Text below it and that AutoAddBox gives each Image a sized BoxCollider2D. The
 * assembly-wide attribute runs tests one at a time, since they overwrite shared statics such as
 * Application.dataPath.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// P16: the editor tools.
public class EditorToolTests
{
    /// <summary>
    /// Writes the smallest workbook package that opens as one sheet: content types, the package and
    /// workbook relationships, the workbook and sheet1. Cells are inline strings, so no
    /// shared-strings part is needed.
    /// </summary>
    static void WriteXlsx(string path, string[][] rows)
    {
        using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
        // The writer is disposed before the next CreateEntry, because a ZipArchive in Create mode
        // allows only one entry to be open at a time.
        void Add(string name, string xml)
        {
            using StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open());
            w.Write(xml);
        }
        const string ns = "http://schemas.openxmlformats.org/";
        Add("[Content_Types].xml", $"<Types xmlns=\"{ns}package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
        Add("_rels/.rels", $"<Relationships xmlns=\"{ns}package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{ns}officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
        Add("xl/workbook.xml", $"<workbook xmlns=\"{ns}spreadsheetml/2006/main\" xmlns:r=\"{ns}officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
        Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{ns}package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{ns}officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
        string data = "";
        foreach (string[] row in rows)
        {
            data += "<row>";
            foreach (string cell in row) data += $"<c t=\"inlineStr\"><is><t>{cell}</t></is></c>";
            data += "</row>";
        }
        Add("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"{ns}spreadsheetml/2006/main\"><sheetData>{data}</sheetData></worksheet>");
    }

    [Fact]
    public void DataLoadTurnsTheSheetIntoXmlAndReadsTheRowsBackWithoutTheHeader()
    {
        // A random folder under the temp path keeps runs apart, and both Unity paths point into
        // it, so DataLoad reads and writes there.
        string root = Path.Combine(Path.GetTempPath(), "dataload-" + Path.GetRandomFileName());
        Application.dataPath = Path.Combine(root, "Assets");
        Application.streamingAssetsPath = Path.Combine(root, "Assets", "StreamingAssets");
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "ExcelData"));
        WriteXlsx(Path.Combine(Application.dataPath, "ExcelData", "GGG.xlsx"), new[] { new[] { "Id", "Name" }, new[] { "1", "钥匙" }, new[] { "2", "体力" } });

        GameObject go = new GameObject("DataLoad");
        // LoadData runs while the object is inactive. The list is checked only after activation
        // and a frame step, and its first expected entry is "1", so the header row must be
        // dropped.
        go.SetActive(false);
        DataLoad load = go.AddComponent<DataLoad>();
        load.LoadData();
        Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, "ExcelData", "GGG.xml")));

        go.SetActive(true);
        Engine.Step(0.02f);
        Assert.Equal(new[] { "1", "2" }, load.list.ConvertAll(d => d.Id));
        Assert.Equal(new[] { "钥匙", "体力" }, load.list.ConvertAll(d => d.Name));
        Object.Destroy(go);
        Engine.Step(0.02f);
    }

    [Fact]
    public void ToolsListSetsTheFontOfEveryTextBelowItAndAutoAddBoxSizesACollidertoEachImage()
    {
        GameObject root = new GameObject("Tools");
        ToolsList tools = root.AddComponent<ToolsList>();
        AutoAddBox box = root.AddComponent<AutoAddBox>();
        root.AddComponent<Image>();
        GameObject child = new GameObject("Label");
        child.transform.SetParent(root.transform);
        // The label is inactive, so the font check also covers a Text on an inactive child.
        child.SetActive(false);
        Text text = child.AddComponent<Text>();
        GameObject pic = new GameObject("Pic");
        pic.transform.SetParent(root.transform);
        Image image = pic.AddComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(40, 30);

        tools.font = new Font();
        tools.ChangeFont();
        Assert.Same(tools.font, text.font);

        box.AddBox();
        // The expected size equals the Image's sizeDelta of 40 by 30, and the root's own Image
        // gets a collider as well.
        Assert.Equal(new Vector2(40, 30), pic.GetComponent<BoxCollider2D>().size);
        Assert.NotNull(root.GetComponent<BoxCollider2D>());
        Object.Destroy(root);
        Engine.Step(0.02f);
    }
}
