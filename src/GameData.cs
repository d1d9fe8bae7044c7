using System.Collections.Generic;
using UnityEngine;
using System.IO;
/// <summary>
/// Save data stored as text in the form [key,value][key,value]. Keys keeps the file order so
/// writing back keeps the same layout.
/// </summary>
public static class GameData
{
    //游戏关卡值
    public static int GameLevel;
    //游戏保存值
    public static Dictionary<string, string> Dic = new Dictionary<string, string>();
    //游戏保存键
    private static List<string> Keys = new List<string>();
    /// <summary>
    /// 保存文件
    /// </summary>
    //状态，数量,是否全部完成(true/false)
    public static void SetGameData(string key, string value)
    {
        // Only existing keys are updated. A new key is not added and is not written.
        for (int i = 0; i < Dic.Count; i++)
        {
            if (Dic.ContainsKey(key))
            {
                Dic[key] = value;
                break;
            }
        }
        string tempstring = "";
        for (int i = 0; i < Dic.Count; i++)
        {
            tempstring += "[";
            tempstring += Keys[i];
            tempstring += ",";
            tempstring += Dic[Keys[i]];        
            tempstring += "]";
        }

        // Writes into the player's data folder, since a built game's Resources are read-only, and
        // GetGameData reads it back from there.
        File.WriteAllText(Application.persistentDataPath + "/Data.txt", tempstring);
    }
    //获取文件数据
    public static void GetGameData()
    {
        // Every '[' starts a pair. The text before ',' is the key and the text before ']' is the
        // value. Characters outside brackets are ignored.
        // The saved file once there is one, else the default save shipped in Resources.
        string path = Application.persistentDataPath + "/Data.txt";
        string tempString = File.Exists(path) ? File.ReadAllText(path) : Resources.Load<TextAsset>("Data").text;
        Dic.Clear();
        Keys.Clear();
        string text = "";
        string key = "";
        string value = "";
        bool isString = false;
        for(int i = 0; i < tempString.Length; i++)
        {
            if(tempString[i] == '[')
            {
                isString = true;
            }
            if (isString)
            {
                if(tempString[i] != '[' && tempString[i] != ','&&tempString[i] != ']')
                {
                    text += tempString[i];
                }
                else if (tempString[i] == ',')
                {
                    key = text;
                    Keys.Add(key);
                    text = "";
                    Debug.Log(key);
                }
                else if(tempString[i] == ']')
                {
                    value = text;
                    text = "";
                    Debug.Log(value);
                    // A duplicate key makes Dictionary.Add throw.
                    Dic.Add(key,value);
                    isString = false;
                }
            }          
        }
    }
}
