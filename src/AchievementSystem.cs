/*
 * Lights up achievement buttons from saved progress and shows a popup describing each reward. On
 * Start, Achievement reads string values from GameData.Dic. Buttons 0–3 turn white once the
 * Level1–Level4 entries parse to at least 1, buttons 4–7 once Level1Full–Level4Full equal "true",
 * and buttons 8–11 once Level1–Level4 reach 10. OnClick takes a button index, scales the _Tip
 * panel up and fills its text from _Infos at that index. CloseTip scales the panel back to zero.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class AchievementSystem : MonoBehaviour
{
    public Button[] _AchievementBtn;
    public Transform _Tip;

    /// <summary>
    /// Entry i describes the reward of _AchievementBtn[i], so both arrays must keep the same order,
    /// and OnClick's index must be between 0 and 11.
    /// </summary>
    private string[] _Infos={
        "初始金币+100",
        "初始金币+100",
        "初始砖石+5",
        "初始砖石+5",
        "杀怪金币+2",
        "每5秒砖石+1",
        "杀怪金币+2",
        "每5秒砖石+1",
        "最大人口+1",
        "初始砖石+10",
        "开局获得一个装备宝箱",
        "最大人口+1"
    };
    void Start()
    {
        Achievement();
    }
    void Achievement()
    {
        // The dictionary holds strings, so int.Parse converts them. A missing key or a non-integer
        // value throws, and the checks after it do not run.
        if(int.Parse(GameData.Dic["Level1"])>=1)
        {
            // GetComponentInChildren also searches the button's own object, so this tints the
            // first Image found there or below it; white shows the graphic untinted.
            _AchievementBtn[0].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[0].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level2"])>=1)
        {
            _AchievementBtn[1].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[1].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level3"])>=1)
        {
            _AchievementBtn[2].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[2].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level4"])>=1)
        {
            _AchievementBtn[3].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[3].GetComponentInChildren<Text>().color=Color.white;
        }
        // These flags are compared as exact strings, so only the lowercase "true" unlocks buttons
        // 4–7.
        if(GameData.Dic["Level1Full"]=="true")
        {
            _AchievementBtn[4].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[4].GetComponentInChildren<Text>().color=Color.white;
        }
        if(GameData.Dic["Level2Full"]=="true")
        {
            _AchievementBtn[5].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[5].GetComponentInChildren<Text>().color=Color.white;
        }
        if(GameData.Dic["Level3Full"]=="true")
        {
            _AchievementBtn[6].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[6].GetComponentInChildren<Text>().color=Color.white;
        }
        if(GameData.Dic["Level4Full"]=="true")
        {
            _AchievementBtn[7].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[7].GetComponentInChildren<Text>().color=Color.white;
        }
        // The same Level entries are checked again with a higher bar, so a value of 10 unlocks
        // both button 0 and button 8 for Level1.
        if(int.Parse(GameData.Dic["Level1"])>=10)
        {
            _AchievementBtn[8].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[8].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level2"])>=10)
        {
            _AchievementBtn[9].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[9].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level3"])>=10)
        {
            _AchievementBtn[10].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[10].GetComponentInChildren<Text>().color=Color.white;
        }
        if(int.Parse(GameData.Dic["Level4"])>=10)
        {
            _AchievementBtn[11].GetComponentInChildren<Image>().color=Color.white;
            _AchievementBtn[11].GetComponentInChildren<Text>().color=Color.white;
        }

    }
    public void OnClick(int index)
    {
        // DOScale tweens from the current scale to 1 over half a second, while the text changes at
        // once.
        _Tip.DOScale(1,0.5f);
        _Tip.GetComponentInChildren<Text>().text=_Infos[index];
    }
    public void CloseTip()
    {
        _Tip.DOScale(0,0.5f);
    }
}
