/*
 * Lets each placed object be selected, dragged and rotated in editor mode. Every instance raycasts
 * on each click and decides for itself whether it is the clicked RedObj. Selection shows the
 * RedactorMy handle, and holding the button on the selected object drags it. Outside editor mode
 * the handle is hidden, and isDynamic objects switch their Rigidbody2D from Static to Dynamic once
 * the game starts.
 */
using UnityEngine;

public class RedactorObject : MonoBehaviour {

    public bool isMove; public bool onmove; public bool isRedactored;
    public bool isDynamic;
    public GameObject RedactorMy;
	// Use this for initialization
	void Start () {
        isMove = true;
        isRedactored = false;
        RedactorMy.SetActive(false);
        if(isDynamic)
        {
            // Kept Static from the start so a physics object stays where it is placed while
            // editing.
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
    }
	void Update () {
	    // Input is ignored while UIRedactor's bottom panel is open, so clicks there move nothing.
	    if(RedactorController.isRedactor && !UIRedactor.isBottomOpened)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (isMove)
            {
                if (Input.GetMouseButtonDown(0))//Если нажимать
                {
                    RaycastHit2D ray = Physics2D.Raycast(new Vector2(pos.x, pos.y),Vector2.zero);//Отправка луча
                    // A first click on this object selects it and starts a drag; a click on
                    // another RedObj or on empty space only hides the handle.
                    if(!isRedactored)
                    {
                        if (ray.collider != null)//Поиск объекта
                        {
                            if (ray.collider.tag == "RedObj")//Если найден
                            {
                                if (ray.collider.gameObject == gameObject)//Если объект схож с луча
                                {
                                    onmove = true;
                                    RedactorMy.SetActive(true);
                                    isRedactored = true;
                                }
                                else
                                {
                                    RedactorMy.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            RedactorMy.SetActive(false);
                        }
                    }
                    else//Если нажат 
                    {
                        // Once the object is selected, a click on it drags it again and a click on
                        // another RedObj or empty space deselects it. A click on a collider not
                        // tagged RedObj leaves the selection unchanged.
                        if (ray.collider != null)
                        {
                            if (ray.collider.tag == "RedObj")
                            {
                                if (ray.collider.gameObject == gameObject)
                                {
                                    onmove = true;
                                    RedactorMy.SetActive(true);
                                }
                                else
                                {
                                    onmove = false;
                                    RedactorMy.SetActive(false);
                                    isRedactored = false;
                                }
                            }
                        }
                        else
                        {
                            RedactorMy.SetActive(false);
                            isRedactored = false;
                        }
                    }
                }
                if(Input.GetMouseButtonUp(0))
                {
                    onmove = false;
                }
            }
            else
            {
                onmove = false;
            }
            

            if (onmove && isRedactored)
            {
                // z is forced to 0 so the object stays on the 2D plane, whatever depth
                // ScreenToWorldPoint returns.
                transform.position = new Vector3(pos.x, pos.y, 0);
            }
            
            
        }
        else
        {
            RedactorMy.SetActive(false);
            if(UIControllerGame.isGameStart && isDynamic)
            {
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
        }
	}

    public void PlusAngle()
    {
        float a = transform.eulerAngles.z;
        a += 30f;
        transform.eulerAngles = new Vector3(0, 0, a);
        // Resets RedactorMy's world rotation so the handle stays level while the object turns in
        // 30-degree steps; for example, 350 plus 30 gives 380, which Unity reports back as 20.
        RedactorMy.transform.eulerAngles = new Vector3(0, 0, 0);
    }
    public void MinusAngle()
    {
        float a = transform.eulerAngles.z;
        a -= 30f;
        transform.eulerAngles = new Vector3(0, 0, a);
        RedactorMy.transform.eulerAngles = new Vector3(0, 0, 0);
    }
}
