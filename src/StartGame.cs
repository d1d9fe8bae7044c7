/*
 * Level-select screen: Start loads the save into GameData.Dic, and each of the five buttons stores
 * its stage number, 1 to 5, in GameData.GameLevel and loads the wuxia scene, where GameManger
 * reads both the number and the save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    public Button _level1;
    public Button _level2;
    public Button _level3;
    public Button _level4;
    public Button _level5;
    void Start()
    {
        _level1.onClick.AddListener(delegate
        {
            GameData.GameLevel = 1;
            SceneManager.LoadSceneAsync("wuxia");
        });
        _level2.onClick.AddListener(delegate
        {
            GameData.GameLevel = 2;
            SceneManager.LoadSceneAsync("wuxia");
        });
        _level3.onClick.AddListener(delegate
        {
            GameData.GameLevel = 3;
            SceneManager.LoadSceneAsync("wuxia");
        });
        _level4.onClick.AddListener(delegate
        {
            GameData.GameLevel = 4;
            SceneManager.LoadSceneAsync("wuxia");
        });
        _level5.onClick.AddListener(delegate
        {
            GameData.GameLevel = 5;
            SceneManager.LoadSceneAsync("wuxia");
        });
        // Loads the save here so that Achievement in the battle scene finds its keys.
        GameData.GetGameData();
    }
}
