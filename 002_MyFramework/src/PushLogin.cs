/*
 * Runs a nickname entry form whose OK press raises setNiceName with the field text. The press
 * arrives either through EventTriggerListener on btn_ok or through a ray from the camera set by
 * SetCamera that hits an object named OK. Both paths call GetNickName, which then blocks sending
 * for 0.3 seconds. A hit named InputField focuses the field, and Show empties it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class PushLogin : MonoBehaviour
{
    [SerializeField]
    public Button btn_ok;


    [SerializeField]
    public InputField inputField;
    private Camera camera;

    /// <summary>
    /// Lowered after each send and raised again by delayClick or OnEnable.
    /// </summary>
    private bool canClick = true;

    public event EventHandler setNiceName;
    public delegate void EventHandler(string name);

    public void Show()
    {
        inputField.text = string.Empty;
    }

    public void SetCamera(Camera _camera)
    {
        camera = _camera;
    }

    public void Close()
    {
    }

    void Start()
    {
        EventTriggerListener.Get(btn_ok.gameObject).onClick += GetNickName;
        canClick = true;
    }

    void OnEnable()
    {
        // Hiding the entry stops a running delayClick, so the lock is lifted when it shows again.
        canClick = true;
    }

    void GetNickName(GameObject btn)
    {
        // A blocked click starts one more timer; the next submit stops every earlier timer, so
        // none of them unlocks it early.
        if (!canClick)
        {
            StartCoroutine("delayClick");
            return;
        }
        if (setNiceName != null)
        {
            setNiceName(inputField.text);
        }
        // If one tap reaches GetNickName through both paths, the second call finds canClick false
        // and sends nothing.
        canClick = false;
        StopCoroutine("delayClick");
        StartCoroutine("delayClick");
    }

    IEnumerator delayClick()
    {
        yield return new WaitForSeconds(0.3f);

        canClick = true;
    }

    public void Update()
    {
        if (Input.GetMouseButtonUp(0) && camera != null)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
            {
                switch (hit.transform.name)
                {
                    case "InputField":
                        // ActivateInputField focuses the field so that typing goes to it after a
                        // raycast hit.
                        inputField.ActivateInputField();
                        break;
                    case "OK":
                        GetNickName(hit.transform.gameObject);

                        break;
                }
                Debug.Log(hit.transform.name);
            }
        }
    }
}
