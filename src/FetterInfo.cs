/*
 * A static registry of name groups: AddFetter appends a group, and SelectFetter returns every
 * other member of each group that contains a given name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class FetterInfo
{
    private static List<string[]> AllFetter = new List<string[]>();

    public static void AddFetter(string[] fetter)
    {
        AllFetter.Add(fetter);
    }

    /// <summary>
    /// Groups {A,B} and {A,C} give [B,C] for A. A repeated group gives repeated names, and no match
    /// gives an empty array.
    /// </summary>
    public static string[] SelectFetter(string name)
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < AllFetter.Count; i++)
        {
            for (int j = 0; j < AllFetter[i].Length; j++)
            {
                if (AllFetter[i][j] == name)
                {
                    for (int q = 0; q < AllFetter[i].Length; q++)
                    {
                        if (AllFetter[i][q] != name)
                        {               
                            temp.Add(AllFetter[i][q]);
                        }
                    }
                }
            }
        }
        return temp.ToArray();
    }

}
