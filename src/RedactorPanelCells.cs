/*
 * Manages a seven-slot editor quick bar. Mass holds a prefab id per slot, with -1 meaning empty,
 * and Cells shows the matching sprite from Obj. Other code requests a slot by setting the static
 * Ids, then IsReading, and the next FixedUpdate consumes the request. Each BtnSets method either
 * spawns its slot's prefab or, while the bottom panel is open, clears the slot and packs the rest
 * left; Obj and Prefabs share ids.
 */
using UnityEngine;

public class RedactorPanelCells : MonoBehaviour {

    public int[] Mass = new int[7];
    public GameObject[] Cells;
    public Sprite[] Obj;
    public GameObject[] Prefabs;
    public static bool IsReading;
    public static int Ids;
    void Start()
    {
        // Clears any request left from a previous scene, since static fields outlive scene loads.
        IsReading = false;
        for (int i = 0; i <7; i++)
        {
            Mass[i] = -1;
        }
        for (int i = 0; i < 7; i++)
        {
            if (Mass[i] < 0)
            {
                Cells[i].GetComponent<UnityEngine.UI.Image>().sprite = null;
            }
        }
    }


    void FixedUpdate()
    {
        if(IsReading)
        {
            // Cleared before SetCell so each request adds at most one slot.
            IsReading = false;
            SetCell(Ids);
        }
    }

    void SetCell(int IdObj)
    {
        // Fills the first empty slot unless the id already sits in an earlier slot, and does
        // nothing when all seven are taken. For example, Mass {2, 5, -1, ...} with id 5 stops at
        // index 1, while id 7 goes into index 2.
        for(int i = 0; i< 7; i++)
        {
            if(Mass[i] < 0)
            {
                Mass[i] = IdObj;
                Cells[i].GetComponent<UnityEngine.UI.Image>().sprite = Obj[IdObj];
                break;
            }
            else if(Mass[i] == IdObj)
            {
                break;
            }
        }
    }

    void Refresh()
    {
        for (int i = 0; i < 7; i++)
        {
            // i < 6 is tested before Cells[i + 1] is read, so the last slot never indexes past the
            // array. One pass packs every item: clearing index 1 of {3, -1, 4, 6, -1, -1, -1}
            // moves 4 to index 1 and then 6 to index 2, giving {3, 4, 6, -1, -1, -1, -1}.
            if (Cells[i].GetComponent<UnityEngine.UI.Image>().sprite == null && i < 6 && Cells[i + 1].GetComponent<UnityEngine.UI.Image>().sprite != null)
            {
                Cells[i].GetComponent<UnityEngine.UI.Image>().sprite = Cells[i + 1].GetComponent<UnityEngine.UI.Image>().sprite;
                Cells[i + 1].GetComponent<UnityEngine.UI.Image>().sprite = null;
                Mass[i] = Mass[i + 1];
                Mass[i+1] = -1;
            }
        }
    }

    public void BtnSets0()
    {
        if(UIRedactor.isBottomOpened)
        {
            Mass[0] = -1;
            Cells[0].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            // Spawns only when the slot holds an id, at the camera's x and y with z 0 and no
            // rotation.
            if(Mass[0] > -1)
            Instantiate(Prefabs[Mass[0]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y,0), Quaternion.identity);
        }
    }
    public void BtnSets1()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[1] = -1;
            Cells[1].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[1] > -1)
                Instantiate(Prefabs[Mass[1]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
    public void BtnSets2()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[2] = -1;
            Cells[2].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[2] > -1)
                Instantiate(Prefabs[Mass[2]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
    public void BtnSets3()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[3] = -1;
            Cells[3].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[3] > -1)
                Instantiate(Prefabs[Mass[3]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
    public void BtnSets4()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[4] = -1;
            Cells[4].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[4] > -1)
                Instantiate(Prefabs[Mass[4]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
    public void BtnSets5()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[5] = -1;
            Cells[5].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[5] > -1)
                Instantiate(Prefabs[Mass[5]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
    public void BtnSets6()
    {
        if (UIRedactor.isBottomOpened)
        {
            Mass[6] = -1;
            Cells[6].GetComponent<UnityEngine.UI.Image>().sprite = null;
            Refresh();
        }
        else
        {
            if (Mass[6] > -1)
                Instantiate(Prefabs[Mass[6]], new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        }
    }
}
