using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits the lines of the game's CSV files (the tables under CSV/ and the text table) into cells.
/// </summary>
public class CSVReader
{
    /// <summary>
    /// Commas separate the cells. A cell in double quotes may hold commas, and a doubled quote
    /// inside it stands for one quote; the enclosing quotes are dropped. An empty line gives one
    /// empty cell, and a trailing comma gives a trailing empty cell.
    /// </summary>
    public static string[] SplitCsvLine(string line)
    {
        List<string> kCells = new List<string>();
        StringBuilder kCell = new StringBuilder();
        bool bQuoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char c = line[i];
            if (bQuoted)
            {
                if (c == '"')
                {
                    if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        kCell.Append('"');
                        ++i;
                    }
                    else
                    {
                        bQuoted = false;
                    }
                }
                else
                {
                    kCell.Append(c);
                }
            }
            else if (c == '"')
            {
                bQuoted = true;
            }
            else if (c == ',')
            {
                kCells.Add(kCell.ToString());
                kCell.Length = 0;
            }
            else
            {
                kCell.Append(c);
            }
        }
        kCells.Add(kCell.ToString());
        return kCells.ToArray();
    }
}
