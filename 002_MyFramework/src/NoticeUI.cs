/*
 * Shows a two-line notice box: ShowNotic fills both texts, and Update turns each left mouse-up
 * into a ray from the camera set by SetCamera, tested only against the UI physics layer. A hit on
 * the object named Button1 raises excutOver with true, one named Button2 raises it with false, and
 * any other hit is only logged. Until a camera is set, clicks are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeUI : MonoBehaviour
{
    [SerializeField]
    private Text notic_1;
    [SerializeField]
    private Text notic_2;
    [SerializeField]
    private M_Button Btn_1;
    [SerializeField]
    private M_Button Btn_2;
    [SerializeField]
    public Image img;
    public delegate void EventHandler(bool b);
    public event EventHandler excutOver;
    private Camera camera;

    public void ShowNotic(string notic1, string notic2)
    {
        notic_1.text = notic1;
        notic_2.text = notic2;
    }

    public void SetCamera(Camera _camera)
    {
        camera = _camera;
    }

    public void CloseNotic()
    {
    }

    public void Update()
    {
        // Polled in Update, so each mouse-up is seen once, in its own frame.
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("GetMouseButtonDown");
            if (camera != null)
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Physics.Raycast only hits colliders, so the buttons need colliders on the UI
                // layer to be found by name.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
                {
                    switch (hit.transform.name)
                    {

                        case "Button1":
                            if (excutOver != null)
                            {
                                excutOver(true);
                            }
                            break;
                        case "Button2":
                            if (excutOver != null)
                            {
                                excutOver(false);
                            }
                            break;
                    }
                    Debug.Log(hit.transform.name);
                }
            }
        }
    }
}
