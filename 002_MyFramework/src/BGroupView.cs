/*
 * Builds a scrollable list of pet upgrade items from the AppData pet list and pads it with locked
 * placeholder items up to three slots. A pet refresh message rebuilds the list, and a
 * bottom-button message with index 1 shows a loading indicator until the pet list exists. Level-up
 * and fight taps on an item send requests through mqantData and record the last action per pet id
 * in tempLastAction. The next rebuild hands that action to the matching item once and then resets
 * it to zero, while server replies are parsed as JSON and only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BGroupView : MainPanelGroupViewBase, MyFramework.IMsgReceiver {


    [SerializeField]
    private VHScrollRect rect;
    [SerializeField]
    public Spine.Unity.SkeletonDataAsset[] spCats;
    /// <summary>
    /// Number of slots the list fills; when there are three or more pets, every pet is shown and no
    /// locked slots are added.
    /// </summary>
    const int max_Count = 3;
    string path = "UI/BUI/Upgrade_Item";
    List<GameObject> ItemsList = new List<GameObject>();
    AppData.PetInfo curPetInfo;
    /// <summary>
    /// Pet id to last action code: 1 after a level-up request, 2 after a fight request, 0 once a
    /// rebuild has consumed it.
    /// </summary>
    Dictionary<string,int> tempLastAction = new Dictionary<string,int>(); 

    void Start() {
        MyFramework.MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.PetReflash, this.PetReflash);
        MyFramework.MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, this.ButtonChangeEx);
        // If the data arrived before Start, build now; otherwise the PetReflash message triggers
        // the first build.
        if (MyFramework.MonoSingleton<AppData>.Instance().myPetsList != null) {
            PetReflash();
        }
    }

    void ButtonChangeEx(params object[] paramList) {
        // The first parameter must be a boxed int; only index 1 is handled.
        int index = (int)paramList[0];
        if (index == 1) {
            if (MyFramework.MonoSingleton<AppData>.Instance().myPetsList == null) {
                MyFramework.MonoSingleton<Alt>.Instance().ShowLoading();
                StartCoroutine("WaitForData");
            }
        }
    }

    IEnumerator WaitForData() {
        // WaitUntil checks the condition once per frame, so the loading indicator closes on the
        // first frame the list is set.
        yield return new WaitUntil(() => MyFramework.MonoSingleton<AppData>.Instance().myPetsList != null);
        MyFramework.MonoSingleton<Alt>.Instance().CloseLoading();
    }

    void PetReflash(params object[] paramList) {
        // Old items are destroyed before rebuilding so repeated refreshes do not stack duplicates
        // under ListRect.
        for (int i = 0; i < ItemsList.Count; i++)
            Destroy(ItemsList[i]);
        ItemsList.Clear();
        UnityEngine.Object prefab = Resources.Load(path);
        string FightPetId = MyFramework.MonoSingleton<AppData>.Instance().myPetsList.FightPetId;
        for (int i = 0; i < MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length; i++) {
            GameObject go = Instantiate(prefab, rect.transform.Find("ListRect")) as GameObject;
            go.name = MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Name;
            UpgradItem item = go.GetComponent<UpgradItem>();

            Spine.Unity.SkeletonDataAsset sp = null;
            switch (MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id) {
                case "1":
                    sp = spCats[0];
                    break;
                case "2":
                    sp = spCats[1];
                    break;
                case "3":
                    sp = spCats[2];
                    break;
                default:
                    sp = spCats[0];
                    break;
            }
            // Example: after a fight tap on pet "2", its entry is 2; this rebuild passes 2 to that
            // item and stores 0, so later rebuilds pass 0.
            int tempAction = 0;
            if (tempLastAction.ContainsKey(MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id)) {
                tempAction = tempLastAction[MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id];
                tempLastAction[MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id] = 0;
            }
            // Only the pet whose id equals FightPetId is initialised as the fighting pet.
            if (FightPetId == MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id) {
                item.InitItemData(MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i], true, sp, tempAction);
            }
            else
                item.InitItemData(MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets[i], false, sp, tempAction);
            item.upLvCall += UpgradItem_upLvCall;
            item.fightCall += UpgradItem_fightCall;
            ItemsList.Add(go);
        }
        // Example: two pets give a count of 1, so one locked item follows them.
        int count = max_Count - MyFramework.MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length;
        if (count <= 0)
            return;
        for (int i = 0; i < count; i++) {
            GameObject go = Instantiate(prefab, rect.transform.Find("ListRect")) as GameObject;
            go.name = "lock";
            UpgradItem item = go.GetComponent<UpgradItem>();
            item.LockItem();
            ItemsList.Add(go);
        }
    }


    private void UpgradItem_fightCall(AppData.PetInfo b) {
        MyFramework.Singleton<mqantData>.Instance().Send_HD_PetSetFight(ExPetSetFightCallback, b.Pet_Id);
        if (!tempLastAction.ContainsKey(b.Pet_Id))
            tempLastAction.Add(b.Pet_Id, 2);
        else
            tempLastAction[b.Pet_Id] = 2;
    }

    private void UpgradItem_upLvCall(AppData.PetInfo b) {
        // Kept so NoticUI_excutOver can resend the level-up request for the same pet.
        curPetInfo = b;

        MyFramework.Singleton<mqantData>.Instance().Send_HD_PetLvUp(ExPetLvUpCallback, b.Pet_Id);
        if (!tempLastAction.ContainsKey(b.Pet_Id))
            tempLastAction.Add(b.Pet_Id, 1);
        else
            tempLastAction[b.Pet_Id] = 1;

    }

    private void NoticUI_excutOver(bool b) {
        // A true result with a stored pet repeats the level-up request; the stored pet is cleared
        // either way.
        if (b && curPetInfo != null) {
            MyFramework.Singleton<mqantData>.Instance().Send_HD_PetLvUp(ExPetLvUpCallback, curPetInfo.Pet_Id);
        }
        curPetInfo = null;
    }

    private void ExPetSetFightCallback(uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e) {
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        // An empty "Error" string in the reply means success; any other value logs the full raw
        // reply.
        if ((string)jd["Error"] == string.Empty) {
            Debug.Log("SetFight success");
        } else {
            Debug.Log("SetFight faile " + System.Text.Encoding.UTF8.GetString(e.Message));
        }
    }

    private void ExPetLvUpCallback(uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e) {
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        if ((string)jd["Error"] == string.Empty) {
            Debug.Log("PetLvUp success");
        } else {
            Debug.Log("PetLvUp faile " + System.Text.Encoding.UTF8.GetString(e.Message));
        }
    }

    void OnDestroy() {
        // Unregisters the same two handlers Start registered, so messages stop reaching this view
        // once it is destroyed.
        MyFramework.MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.PetReflash, this.PetReflash);
        MyFramework.MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, this.ButtonChangeEx);
    }
}
