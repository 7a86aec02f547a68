/*
 * Shows a paged guide on startup and steps through it with the Enter key, closing it after the
 * last page. On and Off pass true and false to UI_Maneger.Hide_Guide and set ison, and Update
 * reads ison, so key presses count only while the guide is open. pages_count holds the index of
 * the visible entry in Guide_Pages, and Pages is the number of pages shown before closing.
 */
using UnityEngine;

public class UI_Guide : MonoBehaviour {

    //ガイド一枚目
    public GameObject Guide;

    //現在何ページあるか確認
    public int Pages;

    //ガイド音
    public AudioSource SE;

    //表示しているページ
    public int pages_count;

    //ガイドがオンオフか
    public bool ison;

    //ガイド表示している間は止まる
    public GameObject[] Guide_Pages = new GameObject[3];

    void Start () {
        On();
	}
	
	void Update () {
        if (ison)
        {
            if (Input.GetKeyUp(KeyCode.Return))
            {
                SE.Play();
                Page_next();
            }
        }
	}

    /// <summary>
    /// エンターを押したら次のページに
    /// </summary>
    public void Page_next()
    {
        // Closes once the current index is the last page; with Pages = 3 the index goes 0, 1, 2,
        // and the next Enter calls Off.
        if (Pages == pages_count + 1)
        {
            Off();
        }
        else
        {
            pages_count += 1;
            int i = 0;
            // Only the page whose index equals pages_count stays active.
            foreach(GameObject page in Guide_Pages)
            {
                if(i == pages_count)
                {
                    page.SetActive(true);
                }
                else
                {
                    page.SetActive(false);
                }
                i += 1;
            }
        }
    }

    /// <summary>
    /// ガイドON
    /// </summary>
    public void On()
    {
        // Needs an active UI_Maneger in the scene; FindObjectOfType returns null otherwise and the
        // call throws. On shows page 0 but leaves pages_count unchanged.
        FindObjectOfType<UI_Maneger>().Hide_Guide(true);
        ison = true;
        Guide.SetActive(true);
        Guide_Pages[0].SetActive(true);
    }

    /// <summary>
    /// ガイドOFF
    /// </summary>
    public void Off()
    {
        FindObjectOfType<UI_Maneger>().Hide_Guide(false);
        ison = false;
        Guide.SetActive(false);
    }
}
