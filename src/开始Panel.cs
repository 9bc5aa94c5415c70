/*
 * Shows the start screen, with a "continue" label when a saved day exists and a "new start" label
 * otherwise; the button loads the Game1 scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class 开始Panel : MonoBehaviour
{
    public Button button开始游戏;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        button开始游戏.onClick.AddListener(OnClick);

        if (PlayerPrefs.HasKey("day"))
        {
            text.text = "继  续  游  戏";
        }
        else
        {
            text.text = "新  的  开  始";
        }
    }

    void OnClick()
    {
        SceneManager.LoadScene("Game1");
    }
}
