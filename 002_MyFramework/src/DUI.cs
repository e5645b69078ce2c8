/*
 * Switches which of two rank panels sits in front by moving it to the last sibling; the two flags
 * record which one is in front, Local at first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DUI : MonoBehaviour {

    [Header("本地排名")]
    public Transform LocalRank;
    [Space(5f)]
    [Header("世界排名")]
    public Transform GlobalRank;
    private bool GlobalRankVisible = false;
    private bool LocalRankVisible = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ClickLocalBtn()
    {
        if (LocalRankVisible)
        {
            return;
        }
        LocalRank.SetAsLastSibling();
        // Reached only when Global is in front, so this sets true; exactly one flag is true at any
        // time.
        LocalRankVisible = GlobalRankVisible;
        GlobalRankVisible = false;
    }

    public void ClickGlobalBtn()
    {
        if (GlobalRankVisible)
        {
            return;
        }
        GlobalRank.SetAsLastSibling();
        GlobalRankVisible = LocalRankVisible;
        LocalRankVisible = false;
    }
}
