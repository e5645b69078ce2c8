/*
 * Controller for the fixed account panel. Its private constructor subscribes to the add-gold and
 * add-jewel button messages, Open shows MainPanelFixed through UIManager and keeps the returned
 * panel, and Dispose removes both subscriptions. The click handlers and setters have empty bodies.
 */
using LitJson;
using MyFramework;
using UnityEngine.SceneManagement;
public class AccountInfoCtl : SystemControllerBase<AccountInfoCtl>
{
    private MainPanelFixed mainPanelFixed;
    private AccountInfoCtl()
    {
        // These key strings must match the ones in Dispose exactly, spelling included.
        MsgDispatcher.RegisterLogicMsg(this, "Btn_AddGold", AddGoldButtonClick);
        MsgDispatcher.RegisterLogicMsg(this, "Btn_AddJewwl", AddJewelButtonClick);
    }
    public void Open()
    {
        mainPanelFixed = UIManager.Instance().OpenFixedPanel("MainPanelFixed",null) as MainPanelFixed;
    }
    private void AddJewelButtonClick(object[] paramList)
    {
    }
    private void AddGoldButtonClick(object[] paramList)
    {

    }
    public void SetExperienceText(int currentExp, int aimExp)
    {
    }
    public void SetGoldText(int number)
    {
    }
    public void SetJewel(int number)
    {
    }
    public override void Dispose()
    {
        MsgDispatcher.LogoutLogicMsg(this, "Btn_AddGold", AddGoldButtonClick);
        MsgDispatcher.LogoutLogicMsg(this, "Btn_AddJewwl", AddJewelButtonClick);
    }
}
