using System.Collections;
using System.Collections.Generic;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在选英雄期间阻挡点击
/// 但option的icon不能被阻挡
/// </summary>
public class BackIgnore : UIFixedPanel {
    // Use this for initialization
    void Start () {
        StartCoroutine ("Run");
    }
    IEnumerator Run(){
        // The blocker stays on until the game state is past LoginFinish, then it is hidden once.
        yield return new WaitUntil(() => MonoSingleton<App>.Instance ().gmState > GameState.LoginFinish);
        GetComponent<Image> ().enabled = false;

    }
    void MBackIgnore(object[] paramList)
    {
        // paramList[0] must be a bool. True shows the blocker and false hides it.
        bool isOption = (bool)paramList[0];
        if( isOption == true){
            GetComponent<Image> ().enabled = true;
        }else{
            GetComponent<Image> ().enabled = false;
        }
    }
    void OnDestroy() {
    }
}
