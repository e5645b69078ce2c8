/*
 * Shows a three-page guide on the bk image, from imgs[2] down to imgs[0]. Each left mouse-down
 * whose ray from the set camera hits an object named OK turns one page. After each turn, mlock
 * ignores clicks for 0.3 seconds until DelayUnlock clears it. OK on imgs[0] raises excutOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XinShouDao : UIFixedPanel
{
    [SerializeField]
    private Image bk;

    [SerializeField]
    private Sprite[] imgs;

    public delegate void EventHandler();
    public event EventHandler excutOver;
    private Camera camera;
    private int index = 2;

    private bool mlock;

    void Awake()
    {
        // imgs needs at least three sprites; with fewer, this line throws
        // IndexOutOfRangeException.
        bk.sprite = imgs[2];
        index = 2;
    }

    public void SetCamera(Camera _camera)
    {
        camera = _camera;
    }

    public void Show()
    {
        // index is not reset, so once the guide has finished, a later Show opens on imgs[0] and a
        // single OK raises excutOver.
        mlock = false;
        bk.sprite = imgs[index];
    }

    protected override void OnOpen(object arg = null)
    {
        base.OnOpen(arg);
        
    }

    protected override void OnClose(object arg = null)
    {
        base.OnClose(arg);
    }


    IEnumerator DelayUnlock()
    {
        yield return new WaitForSeconds(0.3f);
        mlock = false;
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0) && !mlock)
        {
            Debug.Log("GetMouseButtonDown");
            if (camera != null)
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
                {
                    switch (hit.transform.name)
                    {

                        case "OK":
                            Debug.Log("OK>" + index);
                            // Trace: index 2 shows imgs[1], index 1 shows imgs[0], and index 0
                            // raises excutOver. The first two branches differ only in their
                            // starting value.
                            if (index == 2)
                            {
                                index--;
                                bk.sprite = imgs[index];
                                mlock = true;
                                StartCoroutine("DelayUnlock");

                            }
                            else if (index == 1)
                            {
                                index--;
                                bk.sprite = imgs[index];
                                mlock = true;
                                StartCoroutine("DelayUnlock");
                            }
                            else if (index == 0)
                            {
                                // No lock is set on this branch, so each further OK raises
                                // excutOver again until the object is deactivated.
                                if (excutOver != null)
                                {
                                    excutOver();
                                }
                            }
                            break;
                    }
                    Debug.Log(hit.transform.name);
                }
            }
        }
    }


}
