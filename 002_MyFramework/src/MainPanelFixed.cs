/*
 * Fixed top panel that shows experience and gold. OnAwake fills both texts from the stored profile
 * when one exists, subscribes to the experience and gold change messages, and makes the site
 * button open the site view. BeforeDestroy removes both subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

public class MainPanelFixed : UIFixedPanel
{
    [SerializeField]
    private M_Button Btn_Notice;

    [SerializeField]
    private Text experienceText;
    [SerializeField]
    private Text goldText;

    [SerializeField]
    private Slider expSlider;

    [SerializeField]
    private Button Btn_Site;

    protected override void OnOpen(object arg = null)
    {
        base.OnOpen(arg);
    }
    protected override void OnClose(object arg = null)
    {
        base.OnClose(arg);
    }
    private void ShowNoticButton(params object[] paramList)
    {
        if (Btn_Notice != null)
        {
            Btn_Notice.gameObject.SetActive(true);
        }
    }
    protected override void OnAwake()
    {
        base.OnAwake();
        MsgDispatcher.RegisterLogicMsg(this, "ExperienceChange", ChangeExperience);
        MsgDispatcher.RegisterLogicMsg(this, "ColdCountChange", ChangeGold);
        // If no profile is loaded yet, the texts keep their designer values until a change message
        // arrives.
        if (AppData.Instance().mprofile != null)
        {
            experienceText.text = AppData.Instance().mprofile.profile.Exp.ToString();
            goldText.text = AppData.Instance().mprofile.profile.Coin.ToString();
        }
        EventTriggerListener.Get(Btn_Site.gameObject).onClick += (go) =>
        {
            Alt.Instance().ShowSite();
        };
    }
    protected override void BeforeDestroy()
    {
        base.BeforeDestroy();
        MsgDispatcher.LogoutLogicMsg(this, "ExperienceChange", ChangeExperience);
        MsgDispatcher.LogoutLogicMsg(this,"ColdCountChange", ChangeGold);
    }
    public void ChangeExperience(object[] paramList)
    {
        // Ratio of current to next-level experience; the float cast avoids integer division, so 30
        // of 120 gives 0.25 rather than 0. This reads the stored profile, not the message
        // parameters.
        expSlider.value = (float)AppData.Instance().mprofile.profile.Exp / AppData.Instance().mprofile.profile.AfterExp;
        experienceText.text = "LV: " + AppData.Instance().mprofile.profile.Lv;
    }
    public void ChangeGold(object[] paramList)
    {
        // Expects the new gold total as an int in paramList[0], which is how UserData.UpdateGold
        // sends it.
        int amount = (int)paramList[0];
        goldText.text = amount.ToString();
    }
}
