/*
 * Holds the run state (level day and food) for the scene, shows both in the UI and builds the
 * level on load. Awake restores saved values from PlayerPrefs and then asks the MapController on
 * the same object to build the map, so the day is known before enemies are counted. Other scripts
 * read food and isGame and change food through SetHp. Food at zero stops play and shows the end
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    MapController mapController;

    int day=1;      //关卡数
    int food=50;    //食物值
    public bool isGame = true;

    public GameObject 结束面板Go;
    public Button button重新开始;

    public Text textDay;
    public Text textFood;

    private void Awake()
    {
        if (Instance==null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        SetData();
        mapController = this.GetComponent<MapController>();
        mapController.SetScene();//创建地图
    }
    // Start is called before the first frame update
    void Start()
    {
        button重新开始.onClick.AddListener(onClick重新开始);
    }

    // Update is called once per frame
    void Update()
    {
        // isGame is recomputed from food every frame, so any food added after a loss (such as the
        // ad reward) resumes play on the next frame.
        if (food<=0)
        {
            isGame = false;
            结束面板Go.SetActive(true);
        }
        else
        {
            isGame = true;
            结束面板Go.SetActive(false);
        }
    }

    void SetData()
    {
        if (PlayerPrefs.HasKey("day"))
        {
            day = PlayerPrefs.GetInt("day");
           textDay.text = "" + day;
        }
        else
        {
            day = 1;
            textDay.text = "" + day;
        }
        if (PlayerPrefs.HasKey("food"))
        {
            food = PlayerPrefs.GetInt("food");
            textFood.text = "" + food;
        }
        else
        {
            food = 50;
            textFood.text = "" + food;
        }
    }
    public int GetDay()
    {
        return day;
    }
    public int GetFood()
    {
        return food;
    }
    /// <summary>
    /// Only "Add" and "Hurt" change food, but any type still refreshes the label. Hurt clamps at 0,
    /// so 5 food minus 10 gives 0.
    /// </summary>
    public void SetHp(string type, int num)
    {
        if (type=="Add")
        {
            food += num;
        }
        if (type=="Hurt")
        {
            food -= num;
            if (food<=0)
            {
                food = 0;
            }
        }
        textFood.text = "" + food;
    }
    /// <summary>
    /// The reloaded scene reads day back in SetData, so the day stored here is what the next level
    /// starts with. SaveData(0) stores food without changing the level.
    /// </summary>
    public void SaveData(int num)
    {
        day += num;
        PlayerPrefs.SetInt("day",day);
        PlayerPrefs.SetInt("food", food);
        PlayerPrefs.Save();
    }
    public void 加载下一关()
    {
        day++;
        SceneManager.LoadScene("Game1");
    }
    void onClick重新开始()
    {
        // Clearing every saved key makes SetData fall back to day 1 and 50 food after the reload.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        SceneManager.LoadScene("Game1");
    }
}
