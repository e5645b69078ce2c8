/*
 * Bottom navigation bar with five buttons. Awake resizes the bar and scrollbar on tall screens and
 * finds the scene camera. A coroutine then sizes the paged viewport, caches the buttons and their
 * "Image" children, applies the starting layout for index 2, and only after that subscribes to
 * BtmBtnEvent. Update raycasts mouse releases against UI-layer colliders and turns a hit on
 * Button_A through Button_E into a BtmBtnEvent with index 0 to 4. ButtonChange, which also
 * listens, animates the new icon, resets the previous one and swaps sprites through BottomButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MyFramework;

public class UIBtmButtonGroup : MonoBehaviour, IMsgReceiver, IMsgSender
{
    public Scrollbar H_scrollbar;
    private RectTransform[] ButtonImages = new RectTransform[5];
    /// <summary>
    /// Index of the selected button; it starts at 2 to match adaptationButton(2) in
    /// SetViewPortSize.
    /// </summary>
    private int beforeIndex = 2;
    /// <summary>
    /// One sixth of the bar's width, set in SetViewPortSize; every button is sized OneWidth times
    /// 1.2 wide by OneWidth tall.
    /// </summary>
    private float OneWidth;
    private Tween tween;
    [SerializeField]
    private RectTransform panel_Titil;
    [SerializeField]
    private RectTransform viewPortWidth;
    [SerializeField]
    private RectTransform canvas;
    private Camera camera;
    private RectTransform[] btns = new RectTransform[5];
    Tween tween0, tween1, tween2, tween3, tween4;

    void Awake()
    {
        // Applies when the screen is taller than about 16:9, e.g. 2340/1080 ≈ 2.17. The bar height
        // then becomes one eighth of canvas width, so a 1080-wide canvas gives a 1080 by 135 bar.
        if ((float)Screen.height / Screen.width > 1.78f)
        {
            var hRt = H_scrollbar.GetComponent<RectTransform>();
            hRt.sizeDelta = new Vector2(canvas.sizeDelta.x, canvas.sizeDelta.x / 8);
            hRt.anchoredPosition = new Vector2(0, canvas.sizeDelta.x / 16);
            GetComponent<RectTransform>().sizeDelta = new Vector2(canvas.sizeDelta.x, canvas.sizeDelta.x / 8);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(-canvas.sizeDelta.x / 2, canvas.sizeDelta.x / 15);
            panel_Titil.sizeDelta = new Vector2(canvas.sizeDelta.x, panel_Titil.sizeDelta.y);
        }
        StartCoroutine("SetViewPortSize");
        camera = GameObject.Find("Camera").GetComponent<Camera>();
    }
    IEnumerator SetViewPortSize()
    {
        // Yielding a plain number suspends for a single frame, so the sizes below are read one
        // frame after Awake.
        yield return 0.5f;
        Debug.Log("cav: " + canvas.sizeDelta.y);
        // The viewport is five canvas widths wide, one page for each button.
        viewPortWidth.sizeDelta = new Vector2(canvas.sizeDelta.x * 5, canvas.sizeDelta.y);
        // Assumes at most five children, the length of btns, and each child must have a child
        // named "Image".
        for (int i = 0; i < transform.childCount; i++)
        {
            btns[i] = transform.GetChild(i).GetComponent<RectTransform>();
            ButtonImages[i] = btns[i].Find("Image").GetComponent<RectTransform>();
        }
        OneWidth = GetComponent<RectTransform>().sizeDelta.x / 6;
        Debug.Log("OneWidth:" + OneWidth + " cav: " + canvas.sizeDelta.y);
        // The scrollbar handle takes one third of the track.
        H_scrollbar.size = 1.0f / 3f;
        adaptationButton(2);
        // Registered last, so that no BtmBtnEvent is handled while btns is still empty.
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChange);
    }
    /// <summary>
    /// 镜头选中的按钮适配
    /// </summary>
    public void adaptationButton(int index)
    {
        // Every button gets the same size, so the 10% vertical stretch of the icon is the only
        // mark of selection here.
        ButtonImages[index].localScale = new Vector2(1, 1.1f);
        btns[index].sizeDelta = new Vector2(OneWidth * 1.2f, OneWidth);
        Debug.Log("sizeDelta: " + btns[index].sizeDelta);
        for (int i = 0; i < btns.Length; i++)
        {
            if (index != i)
            {
                btns[i].sizeDelta = new Vector2(OneWidth * 1.2f, OneWidth);
                ButtonImages[i].localScale = new Vector2(1, 1);
            }
        }
    }
    private void ReDrawBtns(int index)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            Image img;
            if (i == index)
            {
                // DOFade with a duration of 0 sets alpha at once: the selected button's background
                // becomes opaque and the others transparent. ChangeImg is passed false for the
                // selected button and true for the rest.
                btns[i].transform.GetComponent<Image>().DOFade(1, 0);
                img = btns[i].Find("Image").GetComponent<Image>();
                img.sprite = btns[i].transform.GetComponent<BottomButton>().ChangeImg(false);
            }
            else
            {
                btns[i].transform.GetComponent<Image>().DOFade(0, 0);
                img = btns[i].Find("Image").GetComponent<Image>();
                img.sprite = btns[i].transform.GetComponent<BottomButton>().ChangeImg(true);
            }
        }
    }
    void ButtonChange(params object[] paramList)
    {
        int index = (int)paramList[0];
        // Choosing the already-selected button only tweens its icon back to scale 1.
        if (index == beforeIndex)
        {
            tween = ButtonImages[index].DOScale(1f, 0.2f);
            return;
        }
        // Resets the old selection: the pending tween is killed, its icon slides back to local y 0
        // and its scale and size are reset, and only then is the new index recorded.
        if (tween != null) tween.Kill();
        ButtonImages[beforeIndex].DOLocalMoveY(0, 0.4f);
        ButtonImages[beforeIndex].localScale = new Vector2(1, 1);
        btns[beforeIndex].sizeDelta = new Vector2(OneWidth * 1.2f, OneWidth);
        beforeIndex = index;
        if (tween1 != null) tween1.Kill();
        if (tween2 != null) tween2.Kill();
        // Pop effect: scale to 1.3 over 0.2 s, then back to 1 over 0.2 s. Earlier pop tweens are
        // killed first so rapid taps do not stack.
        tween2 = ButtonImages[index].DOScale(1.3f, 0.2f).OnComplete(() =>
        {
            tween1 = ButtonImages[index].DOScale(1f, 0.2f);
        });
        ReDrawBtns(index);
    }
    void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChange);
    }

    public void Update()
    {
        if (Input.GetMouseButtonUp(0) && camera != null)
        {
            RaycastHit hit;
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);//从摄像机发出到点击坐标的射线
            // The mask holds only the "UI" layer bit. Physics.Raycast hits only 3D colliders, so
            // the buttons need those for taps to register. The second message value is always 0.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("UI"))))
            {
                switch (hit.transform.name)
                {
                    case "Button_A":
                        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 0,0);
                        break;
                    case "Button_B":
                        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 1,0);
                        break;
                    case "Button_C":
                        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 2, 0);
                        break;
                    case "Button_D":
                        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 3, 0);
                        break;
                    case "Button_E":
                        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 4, 0);
                        break;
                }
            }
        }
    }
}
