using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a comma separated table from the text asset Resources/Data/name, one row a line.
/// </summary>
public class FileReader
{
    public static List<List<string>> GetDataFromFile(string name)
    {
        TextAsset asset = Resources.Load("Data/" + name) as TextAsset;
        List<List<string>> result = new List<List<string>>();

        foreach (string line in asset.text.Split('\n'))
        {
            // Trim drops the '\r' of Windows line ends; blank lines are skipped.
            string row = line.Trim();
            if (row.Length > 0)
            {
                result.Add(new List<string>(row.Split(',')));
            }
        }

        return result;
    }
}
