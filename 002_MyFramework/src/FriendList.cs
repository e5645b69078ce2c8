/*
 * Rebuilds a scroll list on demand. ResetPanel destroys the rows from the previous call, then type
 * 0 creates one friend row per entry of AppData's friend list and type 1 creates one rank row per
 * entry of its rank list, both under the ListRect child of rect. Friend rows report clicks to
 * OnFriendFrightClick, which sends a friend match request through mqantData and shows a notice.
 * The server reply arrives in ExFriendAgreeMatchCallback.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using static mqant;
using MyFramework;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
public class FriendList : MonoBehaviour
{

    public VHScrollRect rect;
    private List<GameObject> ItemsList = new List<GameObject>();
    string friendItemPath = "UI/EUI/E_FriendItem";
    string rankItemPath = "UI/EUI/E_RankItem";
    //刷新出页面
    public void ResetPanel(int type)
    {
        //先删除上次刷新出的数据
        for (int i = 0; i < ItemsList.Count; i++)
        {
            // Unity destroys these objects after the current frame's update, while ItemsList is
            // cleared right away, so new rows never mix with old entries.
            Destroy(ItemsList[i]);
        }
        ItemsList.Clear();

        //显示出自己数据
        switch (type)
        {
            case 0:
                {
                    Object prefab = Resources.Load(friendItemPath);
                    for (int i = 0; i < MonoSingleton<AppData>.Instance().frientList.obj.result.Length; i++)
                    {

                        // The prefab is loaded once per call, and each row is parented to rect's
                        // ListRect child, which is found by name each time.
                        GameObject Iteam = Instantiate(prefab, rect.transform.Find("ListRect")) as GameObject;
                        Iteam.name = MonoSingleton<AppData>.Instance().frientList.obj.result[i].Nickname;
                        FriendItem friendItem = Iteam.GetComponent<FriendItem>();
                        friendItem.InitData(MonoSingleton<AppData>.Instance().frientList.obj.result[i]);
                        friendItem.OnmouseDown += OnFriendFrightClick;
                        ItemsList.Add(Iteam);
                    }
                    break;
                }
            case 1:
                {
                    Object prefab = Resources.Load(rankItemPath);
                    for (int i = 0; i < MonoSingleton<AppData>.Instance().onRanList.obj.ranklist.Length; i++)
                    {

                        GameObject Iteam = Instantiate(prefab, rect.transform.Find("ListRect")) as GameObject;
                        Iteam.name = MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[i].Nickname;
                        E_RankItem rankItem = Iteam.GetComponent<E_RankItem>();
                        rankItem.InitData(MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[i]);
                        ItemsList.Add(Iteam);
                    }
                    break;
                }

            // Any other type leaves the list empty after the clear above.
            default:
                break;

        }


    }
    //友谊赛点击回调
    void OnFriendFrightClick(AppData.FriendDetail detail)
    {
        Singleton<mqantData>.Instance().SendStartFriendMatch(detail.UserId, ExFriendAgreeMatchCallback, MonoSingleton<App>.Instance().OnFightCallback);
        MonoSingleton<Alt>.Instance().ShowNotic("系统提示", "正在发送邀请");
    }

    void ExFriendAgreeMatchCallback(MqttMsgPublishEventArgs e)
    {
        JsonData jdData = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // An empty Error string is treated as success; any other value is only logged.
        if ((string)jdData["Error"] == string.Empty)
        {
            MonoSingleton<Alt>.Instance().ShowNotic("系统提示", "发送邀请成功");
            Debug.Log("SendStartFriendMatch success");
        }
        else
        {
            Debug.Log("SendStartFriendMatch faile" + Encoding.UTF8.GetString(e.Message));
        }
    }
}
