/*
 * Alternative bottom bar driven by a horizontal scrollbar. Start caches up to five child
 * RectTransforms, takes one sixth of the canvas width as a unit and enlarges button 2. While the
 * static CanChange flag is set, Update maps the scrollbar value to a page and enlarges that
 * button, which clears the flag. GotoShop enlarges button 0 and eases the scrollbar to 0 over the
 * following frames.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIButtonBase : MonoBehaviour
{
    private int index;
    private RectTransform[] btns = new RectTransform[5];
    public Scrollbar H_scrollbar;
    private bool OnClick;
    private float OneWidth;
    public RectTransform canvans;
    public Sprite[] OnClickImg = new Sprite[5];
    public Sprite[] DefutImg = new Sprite[5];
    public static bool CanChange = false;
    private bool slidingToShop;
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            btns[i] = transform.GetChild(i).GetComponent<RectTransform>();
        }
        OneWidth = canvans.sizeDelta.x / 6;
        ChangeButton(2);
    }
    /// <summary>
    /// 改变按键大小
    /// </summary>
    public void ChangeButton(int index)
    {
        // The chosen button tweens to 2 units by 1 and the others to 1 by 1, each over 0.4 s; with
        // a 1080-wide canvas that is 360×180 against 180×180.
        btns[index].DOSizeDelta(new Vector2(OneWidth * 2, OneWidth), 0.4f);
        for (int i = 0; i < btns.Length; i++)
        {
            if (i != index)
            {
                btns[i].DOSizeDelta(new Vector2(OneWidth, OneWidth), 0.4f);
            }
        }
        UIButtonBase.CanChange = false;
    }
    void Update()
    {
        if (CanChange)
        {
            // Only values near a page count: 0, 0.25, 0.5, 0.75 or 1, within 0.02. A value of 0.4
            // matches none of them and leaves CanChange set.
            if (H_scrollbar.value <= 0.02f)
            {
                ChangeButton(0);
            }
            else if (H_scrollbar.value <= 0.27f && H_scrollbar.value >= 0.23f)
            {
                ChangeButton(1);
            }
            else if (H_scrollbar.value <= 0.52f && H_scrollbar.value >= 0.48f)
            {
                ChangeButton(2);
            }
            else if (H_scrollbar.value <= 0.77f && H_scrollbar.value >= 0.73f)
            {
                ChangeButton(3);
            }
            else if (H_scrollbar.value >= 0.98f)
            {
                ChangeButton(4);
            }
        }
        if (slidingToShop)
        {
            if (Mathf.Abs(H_scrollbar.value) < 0.02f)
            {
                H_scrollbar.value = 0;
                slidingToShop = false;
            }
            else
            {
                // Each frame covers 30% of the remaining distance, e.g. 1 → 0.7 → 0.49, and the
                // value snaps to 0 once it is below 0.02.
                H_scrollbar.value = Mathf.Lerp(H_scrollbar.value, 0, 0.3f);
            }
        }
    }
    public void GotoShop()
    {
        ChangeButton(0);
        slidingToShop = true;
    }
}
