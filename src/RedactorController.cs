/*
 * Switches the scene between editor mode and play mode through the static isRedactor flag,
 * re-toggling both camera and canvas pairs every frame. In editor mode a left click raycasts at
 * the cursor and stores the clicked RedObj in SetObj. DeleteObj and DeleteAllObj open confirmation
 * panels, and their Yes and No methods destroy or release the chosen objects.
 */
using UnityEngine;

public class RedactorController : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts, such as RedactorObject, read the same mode.
    /// </summary>
    public static bool isRedactor;
    public GameObject RedactorCamera,RedactorCanvas, GameCamera, GameCanvas, PanelDelAll,PanelDelOne,ImgObj;
    public GameObject PanelTutorial;

    public static bool isFindObj;

    public GameObject SetObj;


    public GameObject[] AllObj;
    /// <summary>
    /// True while the single-delete confirmation is open; it freezes selection so the object shown
    /// in the panel is the one destroyed.
    /// </summary>
    bool isDestroy;
    // Use this for initialization
    void Start()
    {
        // Static fields keep their values across scene loads, so they are cleared each time the
        // scene starts.
        isRedactor = isFindObj = isDestroy = false;
        PanelDelAll.SetActive(false);
        PanelDelOne.SetActive(false);
        // With isRedactor cleared just above, the scene opens in play mode with the tutorial panel
        // hidden.
        if (isRedactor)
        {
            RedactorCamera.SetActive(true);
            RedactorCanvas.SetActive(true);

            GameCamera.SetActive(false);
            GameCanvas.SetActive(false);

        }
        else
        {
            RedactorCamera.SetActive(false);
            RedactorCanvas.SetActive(false);
            PanelTutorial.SetActive(false);
            GameCamera.SetActive(true);
            GameCanvas.SetActive(true);

        }
    }
    void Update()
    {
        // Reapplied every frame, so OpenRedactor and CloseRedactor, which only set the flag, take
        // effect on the next frame.
        if (isRedactor)
        {
            RedactorCamera.SetActive(true);
            RedactorCanvas.SetActive(true);

            GameCamera.SetActive(false);
            GameCanvas.SetActive(false);

        }
        else
        {
            RedactorCamera.SetActive(false);
            RedactorCanvas.SetActive(false);

            GameCamera.SetActive(true);
            GameCanvas.SetActive(true);

        }

        if (isRedactor)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if(Input.GetMouseButtonDown(0))
            {
                // A zero direction makes this a point test of the collider under the cursor.
                RaycastHit2D ray = Physics2D.Raycast(new Vector2(pos.x, pos.y), Vector2.zero);//Отправка луча
                if(!isDestroy)
                {
                    if (!isFindObj)
                    {
                        // A click on a collider tagged BTNRedactor keeps the current selection, so
                        // editor buttons with colliders can act on it. A click on any other
                        // collider, or on empty space, replaces or clears the selection.
                        if (ray.collider != null && ray.collider.tag != "BTNRedactor")
                        {
                            Debug.Log(ray.collider.tag + "-1");
                            if (ray.collider.tag == "RedObj")
                            {
                                isFindObj = true;
                                SetObj = ray.collider.gameObject;
                            }
                            else
                            {
                                isFindObj = false;
                                SetObj = null;
                            }
                        }
                        else if (ray.collider == null)
                        {
                            isFindObj = false;
                            SetObj = null;
                        }
                    }
                    else
                    {
                        if (ray.collider != null && ray.collider.tag != "BTNRedactor")
                        {

                            if (ray.collider.tag == "RedObj")
                            {
                                isFindObj = true;
                                SetObj = ray.collider.gameObject;
                            }
                            else
                            {
                                isFindObj = false;
                                SetObj = null;
                            }
                        }
                        else if (ray.collider == null)
                        {
                            isFindObj = false;
                            SetObj = null;
                        }
                    }
                }
                

            }
            
        }
    }

    public void GoMenu()
    {
        SplashUpDown.LoadedScene = "MainMenu";
        SplashUpDown.startTimer = true;
    }

    public void GoTutor()
    {
        PanelTutorial.SetActive(false);
        // Stores Tutor as 1; NonTutor only hides the panel and stores nothing.
        PlayerPrefs.SetInt("Tutor",1);
    }

    public void NonTutor()
    {
        PanelTutorial.SetActive(false);
    }

    public void OpenRedactor()
    {
        isRedactor = true;
    }
    public void CloseRedactor()
    {
        isRedactor = false;
    }
    public void DeleteObj()
    {
        if(SetObj != null)
        {
            isDestroy = true;
            PanelDelOne.SetActive(true);
            // SetObj must carry a SpriteRenderer, whose sprite is copied into the confirmation
            // panel's preview.
            ImgObj.GetComponent<UnityEngine.UI.Image>().sprite = SetObj.GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            isDestroy = false;
        }
    }
    public void YesDeleteObj()
    {
        Destroy(SetObj);
        isDestroy = false;
        PanelDelOne.SetActive(false);
    }
    public void NoDeleteObj()
    {
        isFindObj = false;
        SetObj = null;
        isDestroy = false;
        PanelDelOne.SetActive(false);
    }
    public void DeleteAllObj()
    {
        // The list is captured when the panel opens, so RedObj objects created before Yes is
        // pressed are not included.
        GetAllObj();
        PanelDelAll.SetActive(true);
    }
    public void YesDeleteAllObj()
    {
        for (int i = 0; i < AllObj.Length; i++)
        {
            Destroy(AllObj[i]);
        }
        PanelDelAll.SetActive(false);
    }
    public void NoDeleteAllObj()
    {
        PanelDelAll.SetActive(false);
        // Releases the captured list; DeleteAllObj captures a fresh one each time.
        NullAllObj();
    }
    void GetAllObj()
    {
        AllObj = GameObject.FindGameObjectsWithTag("RedObj");
    }
    void NullAllObj()
    {
        AllObj = null;
    }
}
