/*
 * Market tab view. Awake subscribes to the market gold, market pet, pay success and bottom-button
 * events, and OnDestroy removes the same four subscriptions. The pet list is rebuilt from
 * AppData.maketPets: earlier instances are destroyed and one MarketItem prefab is created per
 * good, with a sprite chosen by the good's id. When tab 0 is selected before both market payloads
 * exist, a loading indicator stays up until they arrive. A pay success sends a purchase request
 * for the gold mall, and the JSON reply's Error field decides whether success is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyFramework;
using LitJson;
using uPLibrary.Networking.M2Mqtt.Messages;
using System.Text;
using UnityEngine.UI;
public class AGroupView : MainPanelGroupViewBase, IMsgReceiver
{
    [SerializeField]
    private M_Button Cost6Button;
    [SerializeField]
    private M_Button Cost18Button;
    [SerializeField]
    private M_Button Cost68Button;
    [SerializeField]
    private M_Button BuyOneJewel;

    [SerializeField]
    private Button CostACat;
    [SerializeField]
    private Button CostBCat;
    [SerializeField]
    private M_Button CostCCat;

    [SerializeField]
    private Transform group;
    [SerializeField]
    private Sprite spCat1;
    [SerializeField]
    private Sprite spCat2;
    [SerializeField]
    private Sprite spCat3;
    /// <summary>
    /// Resources-relative path of the item prefab loaded in MarketPetAChangeEx; it has to live
    /// under a Resources folder for Resources.Load to find it.
    /// </summary>
    string respPath = "UI/EUI/MarketItem";

    /// <summary>
    /// Instances from the last rebuild, kept so the next rebuild can destroy them before creating
    /// new ones.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    private void Awake()
    {
        // All three price buttons only show a notice that payment is not open in this build; none
        // of them starts a purchase.
        Cost6Button.onClick.AddListener(() =>
        {
            Alt.Instance().ShowNotic("系统提示", "该版本尚未开放支付功能");
        });
        Cost18Button.onClick.AddListener(() =>
        {
            Alt.Instance().ShowNotic("系统提示", "该版本尚未开放支付功能");
        });
        Cost68Button.onClick.AddListener(() =>
        {
            Alt.Instance().ShowNotic("系统提示", "该版本尚未开放支付功能");
        });
        // Each event and handler pair registered here must match one in OnDestroy, or the
        // dispatcher keeps a handler on a destroyed view.
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.MarketGoldChange, MarketGoldChange);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.MarketPetChange, MarketPetAChangeEx);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.PaySuccess, PaySuccess);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
    }
    // Use this for initialization
    void Start()
    {
        // The pet data may arrive before this view exists, so its MarketPetChange event would have
        // been missed; building here covers that case. The empty array works because the handler
        // never reads its parameters.
        if (AppData.Instance().maketPets != null)
            MarketPetAChangeEx(new object[0]);
    }
    private void ButtonChangeEx(params object[] paramList)
    {
        // The first parameter is the bottom-bar index, and index 0 is treated as this market tab;
        // a non-int first value makes the cast throw.
        int index = (int)paramList[0];
        if (index == 0)
        {
            if (AppData.Instance().maketPets == null || AppData.Instance().maketGold == null)
            {
                Alt.Instance().ShowLoading();
                StartCoroutine("WaitForData");
            }
        }
    }
    IEnumerator WaitForData()
    {
        // Checked every frame until both market payloads are set; if either never arrives,
        // CloseLoading is never reached.
        yield return new WaitUntil(() => (AppData.Instance().maketPets!=null&&AppData.Instance().maketGold!=null));
        Alt.Instance().CloseLoading();
    }

    private void PaySuccess(params object[] paramList)
    {
        // paramList[0] must be the payment ID string.
        string payID = (string )paramList[0];
        //SDK pay
        Debug.Log("SDK pay ID " + payID);
        // Buys from the gold mall using maketGold's mall_id, an empty second argument and the
        // payment ID, so maketGold must already be set here. The reply is handled by
        // ExBuyCallback.
        Singleton<mqantData>.Instance().SendHBuy(AppData.Instance().maketGold.obj.mall_id, string.Empty, payID, ExBuyCallback);

    }
    void ExBuyCallback(MqttMsgPublishEventArgs e)
    {
        // The reply payload is UTF-8 JSON; an empty Error string counts as success and shows a
        // notice, and any other value is only logged.
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if((string)data["Error"]==string.Empty)
        {
            Debug.Log("buy success");
            Alt.Instance().ShowNotic("系统提示", "购买成功");
        }
        else
        {
            Debug.Log("buy fail "+e.Message);
        }
    }

    private void MarketGoldChange(params object[] paramList)
    {
        // Only the first good's price is written, onto the child "Text" of Cost6Button, and later
        // goods fall to the default case. For example, goods priced 6, 18 and 68 give "¥ 6".
        for(int i=0;i< AppData.Instance().maketGold.obj.goods.Length;i++)
        {
            switch (i)
            {
                case 0:
                    Cost6Button.transform.Find("Text").GetComponent<Text>().text = "¥ " + AppData.Instance().maketGold.obj.goods[i].price;
                    break;
                default:
                    break;
            }
        }
    }
    private void MarketPetAChangeEx(params object[] paramList)
    {
        // Destroy takes effect at the end of the frame, so the old objects are still children of
        // group while the new ones are added.
        for (int i = 0; i < itemList.Count; i++)
            Destroy(itemList[i]);
        itemList.Clear();
            // The prefab is loaded once per rebuild and cloned under group once for each good.
            Object prefab = Resources.Load(respPath);
        for (int i = 0; i < AppData.Instance().maketPets.obj.goods.Length; i++)
        {
            GameObject obj = Instantiate(prefab, group) as GameObject;
            obj.name = AppData.Instance().maketPets.obj.goods[i].name;
            MarketItem mItem = obj.GetComponent<MarketItem>();
            // Sprite by good id: "10001" gets spCat3, "10002" gets spCat2, and any other id gets
            // spCat1. Every item also receives the pet mall's mall_id.
            switch (AppData.Instance().maketPets.obj.goods[i].id)
            {
                case "10001":
                    mItem.ItemInit(AppData.Instance().maketPets.obj.goods[i], AppData.Instance().maketPets.obj.mall_id, spCat3);
                    break;
                case "10002":
                    mItem.ItemInit(AppData.Instance().maketPets.obj.goods[i], AppData.Instance().maketPets.obj.mall_id, spCat2);
                    break;
                default:
                    mItem.ItemInit(AppData.Instance().maketPets.obj.goods[i], AppData.Instance().maketPets.obj.mall_id, spCat1);
                    break;
            }
            itemList.Add(obj);
        }
    }
    /// <summary>
    /// Fixed-button layout: goods 0 and 1 go to CostACat and CostBCat. When ispay is 1 the button
    /// is disabled and labelled "sale out", otherwise it shows the name and price. Goods past index
    /// 1 are ignored.
    /// </summary>
    private void MarketPetAChange(params object[] paramList)
    {
        for (int i = 0; i < AppData.Instance().maketPets.obj.goods.Length; i++)
        {
            switch (i)
            {
                case 0:
                    if (AppData.Instance().maketPets.obj.goods[i].ispay == 1)
                    {
                        CostACat.interactable = false;
                        CostACat.transform.Find("Text").GetComponent<Text>().text = "sale out";
                    }
                    else
                    {
                        CostACat.transform.Find("Text").GetComponent<Text>().text = AppData.Instance().maketPets.obj.goods[i].name + " $" + AppData.Instance().maketPets.obj.goods[i].price;
                    }
                    break;
                case 1:
                    if (AppData.Instance().maketPets.obj.goods[i].ispay == 1)
                    {
                        CostBCat.interactable = false;
                        CostBCat.transform.Find("Text").GetComponent<Text>().text = "sale out";
                    }
                    else
                    {
                        CostBCat.transform.Find("Text").GetComponent<Text>().text = AppData.Instance().maketPets.obj.goods[i].name + " $" + AppData.Instance().maketPets.obj.goods[i].price;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.MarketPetChange, MarketPetAChangeEx);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.MarketGoldChange, MarketGoldChange);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.PaySuccess, PaySuccess);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
    }
    private void OnDisable()
    {
    }
}
