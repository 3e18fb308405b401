/*
 * Reads a workbook into a plain table of rows of string cells that callers index by row and
 * column, with the header row kept as row 0.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace ExcelOperation
{
    /// <summary>
    /// 读取Excel第一张表的所有行（含表头）
    /// </summary>
    public class ExcelLoad
    {
        public static ExcelTable Load(string path)
        {
            // ExcelDataReader needs the code-pages provider on .NET Core to decode the text of
            // legacy .xls files.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            ExcelTable table = new ExcelTable();
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // Read walks the first sheet only, because NextResult is never called, so any
                // later sheets are ignored.
                while (reader.Read())
                {
                    ExcelRow row = new ExcelRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        // An empty cell gives null and becomes an empty string. Other values go
                        // through ToString, so numbers and dates come out in the current culture's
                        // format.
                        row.columns.Add(new ExcelColumn { columnData = value == null ? string.Empty : value.ToString() });
                    }
                    table.rows.Add(row);
                }
            }
            return table;
        }
    }

    public class ExcelTable
    {
        public List<ExcelRow> rows = new List<ExcelRow>();

        public int RowCount
        {
            get { return rows.Count; }
        }

        /// <summary>
        /// The index is not checked. A value outside 0 to RowCount-1 throws from the list, and
        /// GetColumn behaves the same way.
        /// </summary>
        public ExcelRow GetRow(int index)
        {
            return rows[index];
        }
    }

    public class ExcelRow
    {
        public List<ExcelColumn> columns = new List<ExcelColumn>();

        public ExcelColumn GetColumn(int index)
        {
            return columns[index];
        }
    }

    public class ExcelColumn
    {
        public string columnData;
    }
}
