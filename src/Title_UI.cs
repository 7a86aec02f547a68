/*
 * Runs the title screen: it toggles the option, credit and library panels, applies display,
 * quality and volume settings, and drives the timed start sequence that ends in loading the first
 * stage. Each panel keeps a bool flag that mirrors whether it is shown, and every toggle method
 * checks that flag, flips the GameObjects and then flips the flag, so the two must stay in step.
 * The start path runs Button_GameStart, then Opening_Game 10 seconds later, then Opening_Guide 3
 * seconds after that. GameStart, the movie and Stage00_Load follow once they are called from
 * outside this class. Each frame, Update rotates two objects and copies the three volume sliders
 * into the mixer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Title_UI : MonoBehaviour {
    //----------------------------
    //メインカメラ
    public GameObject MainCamera;

    //最初から始める
    public GameObject g_StartGame;
    public GameObject g_StartGame_Camera;
    public GameObject g_StartGame_Guide;
    public GameObject g_StartGame_Character;

    //太陽
    public GameObject Sun;

    //クリック音
    public AudioSource Click;

    //Title
    public GameObject UI_Title;

    //Option
    public GameObject UI_Option;
    /// <summary>
    /// True while the options panel is shown in place of the title panel; Option flips it on each
    /// click.
    /// </summary>
    [SerializeField, Header("Option")]
    public bool isOption;
    public GameObject Check_FullScreen;
    public GameObject Check_Window;
    public AudioMixer mixer;
    public Slider Slider_Master;
    public Slider Slider_BGM;
    public Slider Slider_SE;
    /// <summary>
    /// The index of each entry is the quality level it marks, so the three slots cover levels 0 to
    /// 2 and Quality_Hide_Update relies on that order.
    /// </summary>
    public GameObject[] QualityCheck = new GameObject[3];

    //Credit
    public GameObject UI_Credit;
    /// <summary>
    /// True while the credit panel replaces the title panel; Credit flips it on each click.
    /// </summary>
    public bool isCredit;

    //PVリンク
    public GameObject Movie;

    //Library
    public GameObject UI_Library;
    public GameObject UI_Library_Character;
    public GameObject UI_Library_Item;

    //Library_Character_00
    [SerializeField, Header("Library")]
    public GameObject UI_Library_Character_00;
    //Library_Character_01
    public GameObject UI_Library_Character_01;
    //Library_Character_02
    public GameObject UI_Library_Character_02;

    //Library_Item
    public GameObject UI_Library_Item_00;
    public GameObject UI_Library_Item_01;

    //Library
    public GameObject Model_Library_Character_00;
    public GameObject Model_Library_Character_01;
    public GameObject Model_Library_Character_02;
    public GameObject Model_Library_Item_00;
    public GameObject Model_Library_Item_01;
    /// <summary>
    /// These flags record which library tab and entry are open; the library methods read them to
    /// decide between opening and closing, so each must match the active state of its panel or
    /// model.
    /// </summary>
    public bool isLibrary;
    public bool isLibrary_Character;
    public bool isLibrary_Item;
    public bool isLibrary_Character_00;
    public bool isLibrary_Character_01;
    public bool isLibrary_Character_02;
    public bool isLibrary_Item_00;
    public bool isLibrary_Item_01;

    //------------------------------

    void Start () {
        // Syncs the check marks with the quality level and screen mode already in effect when the
        // scene starts, before the player touches any option.
        Quality_Hide_Update();
        FullScreen_Hide_Update(Screen.fullScreen);
        // The title menu needs a free, visible cursor; Button_GameStart hides and locks it again.
        Cursor.visible = true;
        Screen.lockCursor = false;
        
    }
	
	void Update () {
        // Turns the sun 10 degrees per second around X and Y; scaling by deltaTime keeps the speed
        // the same at any frame rate.
        Sun.transform.Rotate(new Vector3(10 * Time.deltaTime, 10 * Time.deltaTime, 0));
        UI_Update();
        // Runs every frame, so the mixer always follows the current slider positions.
        Sound_Update();
	}

    /// <summary>
    /// UIはUpdate中に常に更新し続けていく
    /// </summary>
    private void UI_Update()
    {
        // Spins the item model 15 degrees per second around Y, whether or not it is currently
        // shown.
        Model_Library_Item_01.transform.Rotate(0, 15 * Time.deltaTime , 0);
    }

    //スタート押したときにカメラ移動
    public void Button_GameStart()
    {

        Cursor.visible = false;
        Screen.lockCursor = true;
        // PlayQueued waits for any animation already playing on that object to finish before
        // starting this clip.
        this.GetComponent<Animation>().PlayQueued("UI_Start");
        MainCamera.GetComponent<Animation>().PlayQueued("TitletoOpeningGame");
        // Invoke finds the method by its name string, so renaming Opening_Game stops the call
        // without a compile error; 10 seconds gives the camera animation time to play.
        Invoke("Opening_Game", 10f);
    }

    /// <summary>
    /// ゲームに遷移するアニメーション内のInvokeに指定されてるもの
    /// 玩具とか置く
    /// </summary>
    public void Opening_Game()
    {
        g_StartGame.SetActive(true);
        g_StartGame_Character.SetActive(true);
        // Runs 3 seconds after the toys appear, which is 13 seconds after the start button.
        Invoke("Opening_Guide",3f);
    }

    /// <summary>
    /// ゲームに遷移するアニメーション内のInvokeに指定されてるもの
    /// 玩具が飛んでいった先のカメラをアクティブに
    /// </summary>
    public void Opening_Guide()
    {
        // Turning off the main camera hands the view to the start-sequence camera enabled on the
        // next line.
        MainCamera.SetActive(false);
        g_StartGame_Camera.SetActive(true);
        g_StartGame_Guide.SetActive(true);
    }

    /// <summary>
    /// チュートリアル（操作説明）後に本格的に始める
    /// ムービーを再生して、本編に進む
    /// </summary>
    public void GameStart()
    {
        g_StartGame.SetActive(false);
        g_StartGame_Camera.SetActive(false);
        // The toys and the start camera are hidden before the movie plays, so they do not show
        // behind it.
        Movie_1();
        
    }

    //最初から始まるゲームのムービーを再生
    private void Movie_1()
    {
        Movie.SetActive(true);
        // A Title_Movie component must sit on this same GameObject; otherwise GetComponent returns
        // null and this call throws.
        this.GetComponent<Title_Movie>().Movie_Play();
    }

    /// <summary>
    /// ムービーから本編へ
    /// </summary>
    public void Stage00_Load()
    {
        // Loading by name works only if a scene called Stage00 is in the build settings.
        SceneManager.LoadScene("Stage00");
    }

    /// <summary>
    /// オプションボタン
    /// </summary>
    public void Option()
    {
        Click.Play();
        // The same button both opens and closes the options; a closed panel always brings the
        // title panel back.
        if (isOption)
        {
            UI_Title.SetActive(true);
            UI_Option.SetActive(false);
            isOption = false;
        }
        else
        {
            UI_Title.SetActive(false);
            UI_Option.SetActive(true);
            isOption = true;
        }
    }

    /// <summary>
    /// クレジットボタン
    /// </summary>
    public void Credit()
    {
        Click.Play();
        if (isCredit)
        {
            UI_Title.SetActive(true);
            UI_Credit.SetActive(false);
            isCredit = false;
        }
        else
        {
            UI_Title.SetActive(false);
            UI_Credit.SetActive(true);
            isCredit = true;
        }
    }

    /// <summary>
    /// 図鑑ボタン
    /// </summary>
    public void Library()
    {
        Click.Play();
        // Leaving the library clears both tabs, hides every model and clears the per-entry flags.
        if (isLibrary)
        {
            UI_Title.SetActive(true);
            UI_Library.SetActive(false);
            isLibrary = false;
            UI_Library_Character.SetActive(false);
            UI_Library_Item.SetActive(false);
            isLibrary_Character = false;
            isLibrary_Item = false;
            Model_Library_Character_00.SetActive(false);
            Model_Library_Character_01.SetActive(false);
            Model_Library_Character_02.SetActive(false);
            Model_Library_Item_00.SetActive(false);
            Model_Library_Item_01.SetActive(false);
            isLibrary_Character_00 = false;
            isLibrary_Character_01 = false;
            isLibrary_Character_02 = false;
            isLibrary_Item_00 = false;
            isLibrary_Item_01 = false;
        }
        else
        {
            UI_Title.SetActive(false);
            UI_Library.SetActive(true);
            isLibrary = true;
        }
    }

    /// <summary>
    /// 図鑑-キャラクターボタン
    /// </summary>
    public void Library_Character()
    {
        Click.Play();
        // A second click closes the character tab together with its models; opening it closes the
        // item tab first, so only one tab is ever open.
        if (isLibrary_Character)
        {
            UI_Library_Character.SetActive(false);
            Model_Library_Character_00.SetActive(false);
            Model_Library_Character_01.SetActive(false);
            Model_Library_Character_02.SetActive(false);
            isLibrary_Character = false;
            isLibrary_Character_00 = false;
            isLibrary_Character_01 = false;
            isLibrary_Character_02 = false;
        }
        else
        {
            UI_Library_Character.SetActive(true);
            UI_Library_Item.SetActive(false);
            Model_Library_Item_00.SetActive(false);
            Model_Library_Item_01.SetActive(false);
            isLibrary_Item = false;
            isLibrary_Item_00 = false;
            isLibrary_Item_01 = false;
            isLibrary_Character = true;
        }
    }

    /// <summary>
    /// 図鑑-アイテムボタン
    /// </summary>
    public void Library_Item()
    {
        Click.Play();
        if (isLibrary_Item)
        {
            UI_Library_Item.SetActive(false);
            Model_Library_Item_00.SetActive(false);
            Model_Library_Item_01.SetActive(false);
            isLibrary_Item = false;
            isLibrary_Item_00 = false;
            isLibrary_Item_01 = false;
        }
        else
        {
            // Opening the item tab clears the character side, including any open character model,
            // mirroring Library_Character.
            UI_Library_Item.SetActive(true);
            UI_Library_Character.SetActive(false);
            isLibrary_Character = false;
            isLibrary_Item = true;
            Model_Library_Character_00.SetActive(false);
            Model_Library_Character_01.SetActive(false);
            Model_Library_Character_02.SetActive(false);
            isLibrary_Character_00 = false;
            isLibrary_Character_01 = false;
            isLibrary_Character_02 = false;
        }
    }

    /// <summary>
    /// 図鑑-キャラクター：プレイヤー
    /// </summary>
    public void Library_Character_00()
    {
        Click.Play();
        // Clicking the open entry hides it; clicking any other entry shows its model and panel and
        // hides the other two characters. For example, with character 01 open, this call leaves
        // only 00 active.
        if (isLibrary_Character_00)
        {
            UI_Library_Character_00.SetActive(false);
            Model_Library_Character_00.SetActive(false);
            isLibrary_Character_00 = false;
        }
        else
        {
            Model_Library_Character_00.SetActive(true);
            Model_Library_Character_01.SetActive(false);
            Model_Library_Character_02.SetActive(false);
            UI_Library_Character_00.SetActive(true);
            UI_Library_Character_01.SetActive(false);
            UI_Library_Character_02.SetActive(false);
            isLibrary_Character_00 = true;
            isLibrary_Character_01 = false;
            isLibrary_Character_02 = false;
        }
    }

    /// <summary>
    /// 図鑑-キャラクター：妻
    /// </summary>
    public void Library_Character_01()
    {
        Click.Play();
        if (isLibrary_Character_01)
        {
            Model_Library_Character_01.SetActive(false);
            UI_Library_Character_01.SetActive(false);
            isLibrary_Character_01 = false;
        }
        else
        {
            Model_Library_Character_00.SetActive(false);
            Model_Library_Character_01.SetActive(true);
            Model_Library_Character_02.SetActive(false);
            UI_Library_Character_00.SetActive(false);
            UI_Library_Character_01.SetActive(true);
            UI_Library_Character_02.SetActive(false);
            isLibrary_Character_00 = false;
            isLibrary_Character_01 = true;
            isLibrary_Character_02 = false;
        }
    }

    /// <summary>
    /// 図鑑-キャラクター：娘
    /// </summary>
    public void Library_Character_02()
    {
        Click.Play();
        if (isLibrary_Character_02)
        {
            Model_Library_Character_02.SetActive(false);
            UI_Library_Character_02.SetActive(false);
            isLibrary_Character_02 = false;
        }
        else
        {
            Model_Library_Character_00.SetActive(false);
            Model_Library_Character_01.SetActive(false);
            Model_Library_Character_02.SetActive(true);
            UI_Library_Character_00.SetActive(false);
            UI_Library_Character_01.SetActive(false);
            UI_Library_Character_02.SetActive(true);
            isLibrary_Character_00 = false;
            isLibrary_Character_01 = false;
            isLibrary_Character_02 = true;
        }
    }

    /// <summary>
    /// 図鑑-アイテム：懐中電灯
    /// </summary>
    public void Library_Item_00()
    {
        Click.Play();
        // Uses the same toggle as the character entries, limited to the two items.
        if (isLibrary_Item_00)
        {
            UI_Library_Item_00.SetActive(false);
            Model_Library_Item_00.SetActive(false);
            isLibrary_Item_00 = false;
        }
        else
        {
            UI_Library_Item_00.SetActive(true);
            UI_Library_Item_01.SetActive(false);
            Model_Library_Item_00.SetActive(true);
            Model_Library_Item_01.SetActive(false);
            isLibrary_Item_00 = true;
            isLibrary_Item_01 = false;
        }
    }

    /// <summary>
    /// 図鑑-アイテム：トイ
    /// </summary>
    public void Library_Item_01()
    {
        Click.Play();
        if (isLibrary_Item_01)
        {
            UI_Library_Item_01.SetActive(false);
            Model_Library_Item_01.SetActive(false);
            isLibrary_Item_01 = false;
        }
        else
        {
            UI_Library_Item_00.SetActive(false);
            UI_Library_Item_01.SetActive(true);
            Model_Library_Item_00.SetActive(false);
            Model_Library_Item_01.SetActive(true);
            isLibrary_Item_00 = false;
            isLibrary_Item_01 = true;
        }
    }

    /// <summary>
    /// ゲームをやめる
    /// </summary>
    public void Quit()
    {
        Click.Play();
        // Application.Quit does nothing inside the editor and takes effect only in a built player.
        Application.Quit();
    }

    /// <summary>
    /// オプション情報の更新
    /// </summary>
    public void FullScreen_Hide_Update(bool b)
    {
        // Keeps exactly one of the two check marks active; true marks full screen and false marks
        // windowed.
        if (b == true)
        {
            Check_FullScreen.SetActive(true);
            Check_Window.SetActive(false);
        }
        else
        {
            Check_Window.SetActive(true);
            Check_FullScreen.SetActive(false);
        }
    }

    /// <summary>
    /// フルスクリーンに変更
    /// </summary>
    public void Switch_FullScreen(bool b)
    {
        Click.Play();
        if (b)
        {
            // Full screen uses the monitor's current resolution, so the image matches the display.
            int width = Screen.currentResolution.width;
            int height = Screen.currentResolution.height;
            Screen.SetResolution(width, height, true);
        }
        else
        {
            // Windowed mode is 100 pixels smaller on each axis; a 1920x1080 display gives a
            // 1820x980 window.
            int width = Screen.currentResolution.width - 100;
            int height = Screen.currentResolution.height - 100 ;
            Screen.SetResolution(width, height, false);
        }
        // The check marks follow the requested mode, not one read back from Screen.
        FullScreen_Hide_Update(b);
    }

    /// <summary>
    /// クオリティ決定変更時に情報の更新
    /// </summary>
    public void Quality_Hide_Update()
    {
        // i tracks the array index, so the check whose index equals the level is shown. At level
        // 1, only QualityCheck[1] is active; a level above 2 shows none.
        int i = 0;
        int level = QualitySettings.GetQualityLevel();
        foreach (GameObject check in QualityCheck)
        {
            if (level == i)
            {
                check.SetActive(true);
            }
            else
            {
                check.SetActive(false);
            }
            i += 1;
        }
    }

    /// <summary>
    /// The three switch methods map High, Normal and Simple to quality levels 2, 1 and 0, matching
    /// the order of QualityCheck.
    /// </summary>
    public void Switch_Quality_High()
    {
        Click.Play();
        // The second argument also applies the costly settings such as anti-aliasing right away.
        QualitySettings.SetQualityLevel(2, true);
        Quality_Hide_Update();
    }

    public void Switch_Quality_Normal()
    {
        Click.Play();
        QualitySettings.SetQualityLevel(1, true);
        Quality_Hide_Update();
    }

    public void Switch_Quality_Simple()
    {
        Click.Play();
        QualitySettings.SetQualityLevel(0, true);
        Quality_Hide_Update();
    }

    /// <summary>
    /// スライダーでボリュームを変更する
    /// </summary>
    public void Sound_Update()
    {
        // The strings must match parameter names exposed on the mixer; SetFloat returns false for
        // a missing name, and that result is ignored here.
        mixer.SetFloat("VolumeMaster", Slider_Master.value);
        mixer.SetFloat("VolumeBGM", Slider_BGM.value);
        mixer.SetFloat("VolumeSE", Slider_SE.value);
    }

    /// <summary>
    /// These setters are write-only. Because Sound_Update writes the slider values every frame, a
    /// value set here holds only until the next Update.
    /// </summary>
    public float Volume_Master
    {
        set
        {
            mixer.SetFloat("VolumeMaster", value);
        }
    }

    public float Volume_BGM
    {
        set
        {
            mixer.SetFloat("VolumeBGM", value);
        }
    }

    public float Volume_SE
    {
        set
        {
            mixer.SetFloat("VolumeSE", value);
        }
    }
}
