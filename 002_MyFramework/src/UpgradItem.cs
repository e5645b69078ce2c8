/*
 * Card for one pet on the upgrade screen. InitItemData fills the level, name, stat bars and
 * upgrade cost, loads the pet's Spine skeleton and plays the chosen animation. It also hooks the
 * level-up and fight buttons to raise upLvCall and fightCall with this pet, leaving subscribers to
 * decide what those requests do. LockItem instead hides the skeleton and shows the back cover.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using UnityEngine.Events;
using static mqant;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;
using System;
using MyFramework;

public class UpgradItem : MonoBehaviour {
    public delegate void EventHandler(AppData.PetInfo b);
    [SerializeField]
    SkeletonAnimation touxiang;
    [SerializeField]
    Text lv;
    [SerializeField]
    Text mname;
    [SerializeField]
    Text tip;
    [SerializeField]
    Slider sliderHp;
    [SerializeField]
    Slider sliderAtt;
    [SerializeField]
    Slider sliderExp;
    [SerializeField]
    Transform lvBG;
    [SerializeField]
    Button btnUpLV;
    [SerializeField]
    Button btnFight;
    [SerializeField]
    Text upCoin;
    [SerializeField]
    GameObject back;

    private AppData.PetInfo pInfo;

    List<GameObject> ItemList = new List<GameObject>();

    // Use this for initialization
    void Start() {
        
    }

    void Awake() {
        
    }

    public void LockItem() {
        touxiang.gameObject.SetActive(false);
        back.SetActive(true);
    }

    public void InitItemData(AppData.PetInfo petinfo, bool isFighting, SkeletonDataAsset sp, int action) {
        pInfo = petinfo;
        this.lv.text = "LV: " + petinfo.Lv.ToString();
        mname.text = petinfo.Name;
        tip.text = string.Empty;

        sliderHp.enabled = true;
        sliderAtt.enabled = true;
        sliderExp.enabled = true;

        // Bar width grows with the pet's maximum: Hp_Max 360 gives 360 / 3.6 = 100 units, and the
        // fill is Hp / Hp_Max, so 180 of 360 gives 0.5.
        sliderHp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(petinfo.Hp_Max / 3.6f, 29.3f);
        sliderHp.value = (float)petinfo.Hp / (float)petinfo.Hp_Max;

        // Attack bar width is Damage_Max times 6, so a Damage_Max of 20 gives 120 units.
        sliderAtt.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(petinfo.Damage_Max * 6f, 29.3f);
        sliderAtt.value = (float)petinfo.Damage / (float)petinfo.Damage_Max;

        sliderHp.enabled = false;
        sliderAtt.enabled = false;
        sliderExp.enabled = false;

        touxiang.skeletonDataAsset = sp;
        touxiang.Initialize(true);
        touxiang.state.ClearTracks();
        touxiang.skeleton.SetSlotsToSetupPose();
        touxiang.state.ClearTracks();

        // 0 loops stand; 1 and 2 loop win or attack and add a Complete handler that queues stand;
        // any other value leaves the track empty.
        switch (action) {
            case 0:
                touxiang.state.SetAnimation(0, "stand", true);
                break;
            case 1:
                touxiang.state.SetAnimation(0, "win", true);
                touxiang.AnimationState.Complete += AnimationState_WinComplete;
                break;
            case 2:
                touxiang.state.SetAnimation(0, "attack", true);
                touxiang.AnimationState.Complete += AnimationState_AttackComplete;
                break;
        }

        // An UpCoin of 0 shows a max-level label instead of a cost.
        if (petinfo.UpCoin == 0) {
            upCoin.text = "已满级";
        } else {
            upCoin.text = "升级消耗:" + petinfo.UpCoin.ToString() + "鱼干";
        }

        for (int i = 0; i < lvBG.childCount; i++) {
        }

        // The listener captures petinfo and raises upLvCall only when it has subscribers.
        btnUpLV.onClick.AddListener(delegate () {
            if (upLvCall != null) {
                upLvCall(petinfo);
            }
        });

        // The fighting pet gets a disabled button labelled as already out, but the listener below
        // is still added.
        if (isFighting) {
            btnFight.interactable = false;
            btnFight.transform.Find("Text").GetComponent<Text>().text = "已出战";
        }
        btnFight.onClick.AddListener(delegate () {
            if (fightCall != null) {
                fightCall(petinfo);
            }
        });
    }

    /// <summary>
    /// On the first completion of attack, queues a looping stand after a 0.1 second delay and
    /// removes itself, so it runs once per hookup.
    /// </summary>
    private void AnimationState_AttackComplete(TrackEntry trackEntry) {
        if (trackEntry.animation.Name == "attack") {
            touxiang.state.AddAnimation(0, "stand", true, 0.1f);
            touxiang.AnimationState.Complete -= AnimationState_AttackComplete;
        }
    }
    private void AnimationState_WinComplete(TrackEntry trackEntry) {
        if (trackEntry.animation.Name == "win") {
            touxiang.state.AddAnimation(0, "stand", true, 0.1f);
            touxiang.AnimationState.Complete -= AnimationState_WinComplete;
        }
    }

    public event EventHandler upLvCall;
    public event EventHandler fightCall;
}
