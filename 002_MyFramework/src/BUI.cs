/*
 * Pet panel that shows one of the player's pets at a time and lets the player browse pets, level
 * one up or set the fighting pet. Start hooks the four buttons and starts a coroutine that
 * requests the pet list once the game is logged in and the client exists. The reply goes into the
 * shared AppData pet list, the fighting pet becomes current, and its stats fill the labels.
 * curPetIndex and curPetId track the current pet: the arrows move the index and copy that pet's
 * id, while level-up and set-fight requests send curPetId and only log the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static mqant;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;
using System;
using System.Text;
using MyFramework;

public class BUI : MonoBehaviour, IMsgReceiver, IMsgSender {

    public Text petName;
    public Text LV;
    public Text HP;
    public Text Gold;
    public Text Att;
    public M_Button btn_Left;
    public M_Button btn_Right;
    public M_Button btn_UpLev;
    public M_Button btn_SwitchPet;
    public Transform petRoot;
    private int curPetIndex;

    // Use this for initialization
    void Start() {

        EventTriggerListener.Get(btn_Left.gameObject).onClick = LeftBtnOnClick;
        EventTriggerListener.Get(btn_Right.gameObject).onClick = RightBtnOnClick;
        EventTriggerListener.Get(btn_UpLev.gameObject).onClick = UpLVBtnOnClick;
        EventTriggerListener.Get(btn_SwitchPet.gameObject).onClick = SwitchPetBtnOnClick;
        StartCoroutine("StartBUI");
    }

    private void LeftBtnOnClick(GameObject go) {
        Debug.Log(curPetIndex);
        if (MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length == 0) {
            return;
        }
        if (curPetIndex > 0) {
            curPetIndex--;
        }
        // Index is clamped to 0; an empty pet list returns above.
        curPetId = MonoSingleton<AppData>.Instance().myPetsList.MyPets[curPetIndex].Pet_Id;

        ResetCurPetInfo();
    }

    private void RightBtnOnClick(GameObject go) {
        Debug.Log(curPetIndex);
        if (MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length == 0) {
            return;
        }
        // The index stops at the last pet: with three pets and index 2, a right click keeps 2.
        if (curPetIndex < MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length-1) {
            curPetIndex++;
        }
        curPetId = MonoSingleton<AppData>.Instance().myPetsList.MyPets[curPetIndex].Pet_Id;
        ResetCurPetInfo();
    }

    private void UpLVBtnOnClick(GameObject go) {
        Singleton<mqantData>.Instance().Send_HD_PetLvUp(ExPetLvUpCallback, curPetId);
    }

    private void SwitchPetBtnOnClick(GameObject go) {
        Singleton<mqantData>.Instance().Send_HD_PetSetFight(ExPetSetFightCallback, curPetId);
    }

    private void ExPetSetFightCallback(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("SetFight success");
        } else {
            Debug.Log("SetFight faile " + Encoding.UTF8.GetString(e.Message));
        }
    }

    private void ExPetLvUpCallback(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("PetLvUp success");
        } else {
            Debug.Log("PetLvUp faile " + Encoding.UTF8.GetString(e.Message));
        }
    }

    private IEnumerator StartBUI() {
        // Both conditions are polled each frame, and the pet list request goes out only after both
        // hold.
        yield return new WaitUntil(() => { return MonoSingleton<App>.Instance().gmState == GameState.Login; });
        yield return new WaitUntil(() => { return MonoSingleton<mqant>.Instance().client != null; });
        Singleton<mqantData>.Instance().Send_HD_PetList(OnPetListCallback);
    }
    /// <summary>
    /// Id of the shown pet, sent by the level-up and set-fight requests; it is "0" until
    /// OnPetListCallback sets it to FightPetId.
    /// </summary>
    private string curPetId = "0";

    private void OnPetListCallback(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // The shared AppData field is passed by ref, so the parsed list is what the arrows,
        // GetPetIndex and ResetCurPetInfo read.
        catHelper.AnalyzeJson<AppData.MyPetsList>(ref MonoSingleton<AppData>.Instance().myPetsList, Encoding.UTF8.GetString(e.Message));

        curPetId = MonoSingleton<AppData>.Instance().myPetsList.FightPetId;
        // The index must be found from the new curPetId before the arrows use it.
        GetPetIndex();
        ResetCurPetInfo();
    }

    /// <summary>
    /// Loads each pet's prefab from Resources under Pets/ by name, instantiates it under petRoot at
    /// local z 1000 and destroys it at once.
    /// </summary>
    IEnumerator lateInstance() {
        foreach (var item in MonoSingleton<AppData>.Instance().myPetsList.MyPets) {
            UnityEngine.Object prefabPetWithEffect = Resources.Load("Pets/" + item.Name);
            GameObject go = Instantiate(prefabPetWithEffect, petRoot) as GameObject;
            go.transform.localPosition = new Vector3(0, 0, 1000);
            Destroy(go);
        }
        yield return 0;
    }

    /// <summary>
    /// Linear search by id; if no pet matches, curPetIndex keeps its previous value.
    /// </summary>
    private void GetPetIndex() {
        for (int i = 0; i < MonoSingleton<AppData>.Instance().myPetsList.MyPets.Length; i++) {
            if (MonoSingleton<AppData>.Instance().myPetsList.MyPets[i].Pet_Id.Equals(curPetId)) {
                curPetIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Fills the labels from the first pet whose id equals curPetId; with no match the labels keep
    /// their old text. Gold shows the pet's UpCoin.
    /// </summary>
    private void ResetCurPetInfo() {
        foreach (var item in MonoSingleton<AppData>.Instance().myPetsList.MyPets) {
            if (item.Pet_Id.Equals(curPetId)) {
                petName.text = item.Name;
                LV.text = item.Lv.ToString();
                HP.text = item.Hp.ToString();
                Gold.text = item.UpCoin.ToString();
                Att.text = item.Damage.ToString();

                break;
            }
        }
    }

    private void ResetUIShow() {

    }

    // Update is called once per frame
    void Update() {

    }

    private void OnDestroy() {

    }
}
