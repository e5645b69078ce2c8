/*
 * Shop entry that shows one good and buys it after the player confirms. Awake looks up its
 * children by the names name, desc, BuyBtn and Bg, so those must exist in the prefab before
 * ItemInit fills them. A good with ispay 1 shows as bought with its button disabled, otherwise the
 * button shows the price.
 */
using UnityEngine;
using UnityEngine.UI;
using static mqant;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;
using System.Text;
using MyFramework;

public class MarketItem : MonoBehaviour {

    Text mname;
    Text desc;

    Image image;

    GameObject buyBtn;

    AppData.GoodInfo _goodInfo;

    string _mallid = string.Empty;

    public void ItemInit(AppData.GoodInfo goodInfo, string mallid, Sprite sp) {
        _goodInfo = goodInfo;
        _mallid = mallid;

        image.sprite = sp;
        mname.text = goodInfo.name;
        desc.text = goodInfo.desc;
        if (_goodInfo.ispay == 1) {
            buyBtn.GetComponent<Button>().interactable = false;
            buyBtn.transform.Find("Text").GetComponent<Text>().text = "已购买";
        } else {
            buyBtn.transform.Find("Text").GetComponent<Text>().text = goodInfo.price.ToString();
        }
    }

    // Use this for initialization
    void Awake() {
        mname = transform.Find("name").GetComponent<Text>();
        desc = transform.Find("desc").GetComponent<Text>();
        buyBtn = transform.Find("BuyBtn").gameObject;
        image = transform.Find("Bg").GetComponent<Image>();
        EventTriggerListener.Get(buyBtn).onClick = OnBuyBtnClick;
    }

    // Use this for initialization
    void Start() {
    }

    private void OnBuyBtnClick(GameObject btn) {
        // A click before ItemInit, or on a good already bought, stops here without asking.
        if (_goodInfo == null) {
            Debug.Log("good info is null!");
            return;
        }
        if (_goodInfo.ispay == 1) {
            Debug.Log("good is seal out!");
            return;
        }
        MonoSingleton<Alt>.Instance().ShowNotic("系统提示", "确认购买" + _goodInfo.name, NoticUI_excutOver);
    }

    private void NoticUI_excutOver(bool confirmed) {
        if (confirmed) {
            // Only a confirmed dialog sends the purchase, with the mall id and good id given to
            // ItemInit and an empty third argument.
            Singleton<mqantData>.Instance().SendHBuy(_mallid, _goodInfo.id, string.Empty, ExBuyCallback);
        }
    }

    private void ExBuyCallback(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // An empty Error string means success; otherwise the raw reply is logged.
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("buy success");
        } else {
            Debug.Log("buy fail " + Encoding.UTF8.GetString(e.Message));
        }
    }
}
