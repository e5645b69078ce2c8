/*
 * Drives the loading screen. On Start it reads App's TargetScene and runs one of two coroutines,
 * which load the main UI scene or the battle scene asynchronously while animating a percentage
 * text and a slider. Scene activation is held back until the shown progress finishes, so the bar's
 * pace is set by frame count rather than by real load progress. Any other target scene starts
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using MyFramework;

public class LoadingUI : MonoBehaviour,IMsgReceiver
{
    public Text mText;
    public Text mTitleText1;
    public Text mTitleText2;

    public Slider slider;

    void Awake()
    {
    }

    void Start()
    {
        // SysDefine.Scenes.MainUI has no initializer, so it is 0.
        if (SysDefine.Scenes.MainUI == MonoSingleton<App>.Instance().TargetScene)
        {
            StartCoroutine("LoadMainUIScene");
        }
        else if (SysDefine.Scenes.BattleHold == MonoSingleton<App>.Instance().TargetScene)
        {
            StartCoroutine("LoadFightScene");
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Copies the first argument into the progress text; a null first argument leaves the text
    /// unchanged.
    /// </summary>
    private void LoadingUpdate(params object[] paramList)
    {
        if (paramList[0] != null)
        {
            mText.text = (string)paramList[0];
        }
    }

    IEnumerator LoadMainUIScene()
    {
        float fProgress = 0.0f;
        mText.text = fProgress + "%";

        mTitleText1.text = "伐开森";
        mTitleText2.text = "服务器小伙给你放行啦Y_Y";

        AsyncOperation AsyncScene = SceneManager.LoadSceneAsync(SysDefine.Scenes.MainUI);
        // With activation off, Unity holds progress at 0.9, so the first test stays true and the
        // loop ends once fProgress reaches 1.0, after about ten frames.
        AsyncScene.allowSceneActivation = false;
        while (AsyncScene.progress <= 0.9 && fProgress < 1.0f)
        {
            fProgress += 0.1f;
            mText.text = ((int)(fProgress * 100.0f)) + "%";
            slider.value = fProgress;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.0f);
        // After a one-second hold the scene is allowed in, and gmState becomes MainUI before the
        // coroutine waits for the load to complete.
        AsyncScene.allowSceneActivation = true;
        MonoSingleton<App>.Instance().gmState = GameState.MainUI;
        yield return AsyncScene;
    }

    IEnumerator LoadFightScene()
    {
        float mProgress = 0f;
        mText.text = mProgress + "%";
        mTitleText1.text = "猫咪很撸力的给您加载中...";
        mTitleText2.text = "和服务器商量对策";

        mProgress = 0.2f;        
        mText.text = (mProgress * 100) + "%";

        mProgress = 0.3f;        
        mText.text = (mProgress * 100) + "%";
        slider.value = mProgress;

        AsyncOperation FightScene = new AsyncOperation();

        FightScene = SceneManager.LoadSceneAsync(SysDefine.Scenes.BattleHold);
        FightScene.allowSceneActivation = false;   
        // Starting from 0.3 in 0.01 steps, the loop runs about 68 frames until 0.98, so the bar
        // stops near 98% before activation.
        while (FightScene.progress <= 0.9f && mProgress < 0.98f)
        {
            mProgress += 0.01f;
            yield return new WaitForEndOfFrame();
            mText.text = ((int)(mProgress * 100)) + "%";
            slider.value = mProgress;
        }

        FightScene.allowSceneActivation = true;
        Debug.Log("over loading...");
    }

    void OnDestroy()
    {
    }
}
