/*
 * Static helpers for a grid game's board, ranking and player data. The two CreateNxN overloads and
 * the two FindNode overloads do the same work, one on battle stages and one on foster lists.
 * getrote and GetNextPos each take one of four unit directions, and getTitleIndex and getTitle
 * share level bands. Several methods read shared state through MonoSingleton<AppData> and
 * Singleton<MqttData>, so that state must be filled before they are called.
 */
using System;
using MyFramework;
using UnityEngine;

public class catHelper
{
    
    private Vector2[,] node2x2 = new Vector2[2, 2];
    private Vector2[,] node2x3 = new Vector2[2, 3];
    private Vector2[,] node3x3 = new Vector2[3, 3];

    private Vector2[,] node3x4 = new Vector2[3, 4];
    private Vector2[,] node4x4 = new Vector2[4, 4];
    private Vector2[,] node4x5 = new Vector2[4, 5];

    private Vector2[,] node5x5 = new Vector2[5, 5];


    public catHelper()
    {


    }

    /// <summary>
    /// Builds cell centres indexed [column, row], centred on the origin, with rows running
    /// downward. The cell pitch is Size - 2*Offer. Example: Size 100, Offer 10 and Max_X 3 give a
    /// pitch of 80 and left = -80, so x is -80, 0 and 80. y mirrors this from the top down.
    /// </summary>
    public static Vector2[,] CreateNxN(BattleData.StageInfo grade)
    {
        Vector2[,] centres = new Vector2[grade.stage.Max_X, grade.stage.Max_Y];
        float Size = (float)grade.stage.Size;
        float Offer = (float)grade.stage.Offer;
        float left =  -(Size / 2f - Offer) * (grade.stage.Max_X - 1);
        float top = (Size / 2f - Offer) * (grade.stage.Max_Y - 1);
        for (int i = 0; i < grade.stage.Max_Y; i++)
        {
            for (int j = 0; j < grade.stage.Max_X; j++)
            {
                float x = left + ((Size / 2f - Offer) * 2f) * j;
                float y = top - ((Size / 2f - Offer) * 2f) * i;
                centres[j, i] = new Vector2(x, y);
            }
        }
        return centres;
    }

    /// <summary>
    /// Same layout as the stage overload, read from the foster list's own fields.
    /// </summary>
    public static Vector2[,] CreateNxN(AppData.FosterCatList grade)
    {
        Vector2[,] centres = new Vector2[grade.Max_X, grade.Max_Y];
        float Size = (float)grade.Size;
        float Offer = (float)grade.Offer;
        float left = -(Size / 2f - Offer) * (grade.Max_X - 1);
        float top = (Size / 2f - Offer) * (grade.Max_Y - 1);
        for (int i = 0; i < grade.Max_Y; i++)
        {
            for (int j = 0; j < grade.Max_X; j++)
            {
                float x = left + ((Size / 2f - Offer) * 2f) * j;
                float y = top - ((Size / 2f - Offer) * 2f) * i;
                centres[j, i] = new Vector2(x, y);
            }
        }
        return centres;
    }
    /// <summary>
    /// Maps the four unit directions to a Z rotation: up (0,1) gives 0 and right (1,0) gives -90.
    /// Vector2.Equals compares exactly, so any other vector, even a nearly equal one, gives zero
    /// rotation.
    /// </summary>
    public static Vector3 getrote(Vector2 dir)
    {
        Vector3 rote = Vector3.zero;
        if (dir.Equals(new Vector2(1, 0)))
        {
            rote = new Vector3(0, 0, -90);
        }

        if (dir.Equals(new Vector2(0, -1)))
        {
            rote = new Vector3(0, 0, 180);
        }

        if (dir.Equals(new Vector2(-1, 0)))
        {
            rote = new Vector3(0, 0, 90);
        }

        if (dir.Equals(new Vector2(0, 1)))
        {
            rote = new Vector3(0, 0, 0);
        }

        return rote;
    }

    /// <summary>
    /// Bubble sorts the shared ranklist in place by ascending rank_index. Each outer pass walks
    /// from the end and carries the smallest remaining entry down to slot i. The strict &lt; keeps
    /// entries with equal rank_index in their order.
    /// </summary>
    public static void SortFriends()
    {

        for (int i = 0; i < MonoSingleton<AppData>.Instance().onRanList.obj.ranklist.Length; i++)
        {
            for (int j = MonoSingleton<AppData>.Instance().onRanList.obj.ranklist.Length - 1; j > i; j--)
            {
                if (MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j].rank_index < MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j-1].rank_index)
                {
                    AppData.RankDetail temp = MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j];
                    MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j] = MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j-1];
                    MonoSingleton<AppData>.Instance().onRanList.obj.ranklist[j - 1] = temp;
                }
            }
        }
    }
    static void swap(AppData.RankDetail a, AppData.RankDetail b)
    {
        AppData.RankDetail temp = a;
        a = b;
        b = temp;
    }
    /// <summary>
    /// Band index for a level. Under 10 gives 0, then the index rises one per ten levels up to 29
    /// and one per five levels up to 54; 55-57 gives 8 and 58-59 gives 9. Levels of 60 and above
    /// also give 0. Example: lv 47 gives 6.
    /// </summary>
    public static int getTitleIndex(int lv)
    {
        int s=0;

        if (lv < 10)
        {
            s = 0;
        }
        else if (lv < 20)
        {
            s = 1;
        }
        else if (lv < 30)
        {
            s = 2;
        }
        else if (lv < 35)
        {
            s = 3;
        }
        else if (lv < 40)
        {
            s = 4;
        }
        else if (lv < 45)
        {
            s = 5;
        }
        else if (lv < 50)
        {
            s = 6;
        }

        else if (lv < 55)
        {
            s = 7;
        }
        else if (lv <= 57)
        {
            s = 8;
        }

        else if (lv <= 59)
        {
            s = 9;
        }


        else
        {
            s = 0;
        }
        return s;
    }

    /// <summary>
    /// Uses the same bands as getTitleIndex, so change the two together. Levels of 60 and above get the
    /// last title.
    /// </summary>
    public static string getTitle(int lv)
    {
        string s=string.Empty;

        if (lv < 10)
        {
            s = "打脸外行";
        }
        else if (lv < 20)
        {
            s = "打脸学徒";
        }
        else if (lv < 30)
        {
            s = "打脸见习";
        }
        else if (lv < 35)
        {
            s = "打脸爱好者";
        }
        else if (lv < 40)
        {
            s = "打脸老手";
        }
        else if (lv < 45)
        {
            s = "打脸专家";
        }
        else if (lv < 50)
        {
            s = "打脸大师";
        }

        else if (lv < 55)
        {
            s = "打脸艺术家";
        }
        else if (lv <= 57)
        {
            s = "打脸宗师";
        }

        else if (lv <= 59)
        {
            s = "打脸帝";
        }


        else
        {
            s = "脸神";
        }
        return s;
    }
    /// <summary>
    /// Loads a colour sprite from Resources for types 0 to 3, and any other type falls back to
    /// green. Returns null when nothing loads at the path or the asset is not a Sprite.
    /// </summary>
    public static Sprite getImg(int type)
    {
        string path = "Textrues/green";
        switch (type)
        {
            case 0:
                path = "Textrues/green";
                break;
            case 1:
                path = "Textrues/yellow";
                break;
            case 2:
                path = "Textrues/blue";
                break;
            case 3:
                path = "Textrues/red";
                break;
            default:
                path = "Textrues/green";
                break;
        }

        return Resources.Load(path, typeof(Sprite)) as Sprite;


    }



    /// <summary>
    /// Steps offer units from curPos, with y flipped relative to dir: (0,-1) adds offer to y and
    /// (0,1) subtracts it. Example: dir (1,0), curPos (2,3) and offer 5 give (7,3). Any other dir
    /// returns (0,0), not curPos.
    /// </summary>
    public static Vector2 GetNextPos(Vector2 dir, Vector2 curPos, float offer)
    {
        float next_x = 0;
        float next_y = 0;
        if (dir.Equals(new Vector2(1, 0)))
        {
            next_x = curPos.x + offer;
            next_y = curPos.y;
        }

        else if (dir.Equals(new Vector2(0, -1)))
        {
            next_x = curPos.x;
            next_y = curPos.y + offer;
        }

        else if (dir.Equals(new Vector2(-1, 0)))
        {
            next_x = curPos.x - offer;
            next_y = curPos.y;
        }

        else if (dir.Equals(new Vector2(0, 1)))
        {
            next_x = curPos.x ;
            next_y = curPos.y - offer;
        }

        return new Vector2(next_x, next_y);
    }

    /// <summary>
    /// 创建UUID
    /// </summary>
    public static string GetUUID()
    {
        // ToString() with no format gives the hyphenated 36-character form.
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// 转化时间
    /// </summary>
    public static DateTime TurnTimeFormat(int t)
    {
        // t counts seconds. Multiplying by 10,000,000 turns it into DateTime ticks, which are
        // added to the fixed base below; the long literal keeps the product out of int range.
        // Example: t = 3600 gives one hour after the base.
        var dt = t * 10000000L;
        DateTime time1 = new DateTime(1970, 1, 1, 8, 0, 0);
        long baseSecond = time1.Ticks;
        long now = baseSecond + dt;
        return new DateTime(now);
    }

    /// <summary>
    /// True when id matches the current profile's User_Id. id.Equals throws if id is null.
    /// </summary>
    public static bool IsSelfID(string id)
    {
        if (id.Equals(MonoSingleton<AppData>.Instance().mprofile.profile.User_Id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// When msg is null or empty, returns false and leaves obj untouched. Otherwise obj gets
    /// LitJson's parse of msg and the result is true; parse errors are not caught here.
    /// </summary>
    public static bool AnalyzeJson<T>(ref T obj,string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {

            return false;
        }
        obj = LitJson.JsonMapper.ToObject<T>(msg);

        return true;
    }

    /// <summary>
    /// Linear scan that returns the first node at (x, y), or null when none sits there.
    /// </summary>
    public static BattleData.nodes FindNode(BattleData.StageInfo grade,int x, int y)
    {
        foreach (var a in grade.stage.nodes)
        {
            if (a.Pos_X == x && a.Pos_Y == y)
            {
                return a;
            }
        }
        return null;
    }

    public static AppData.FosterNodes FindNode(AppData.FosterCatList grade, int x, int y)
    {
        foreach (var a in grade.nodes)
        {
            if (a.Pos_X == x && a.Pos_Y == y)
            {
                return a;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns playerA's name when id matches playerA, otherwise playerB's, so an id matching
    /// neither still gets playerB's name.
    /// </summary>
    public static string FindName(string id)
    {
        var temp = Singleton<MqttData>.Instance().battleCreateData;
        if (temp.playerA.User_Id == id)
        {
            return temp.playerA.Name;
        }
        else
        {
            return temp.playerB.Name;
        }
    }
    //判断是否进攻者
    public static bool IsAttacker(string id)
    {
        // Same check as IsSelfID, but == gives false for a null id instead of throwing.
        if (MonoSingleton<AppData>.Instance().mprofile.profile.User_Id == id)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when id belongs to playerA in the current battle data.
    /// </summary>
    public static bool IsWin(string id)
    {
        var temp = Singleton<MqttData>.Instance().battleCreateData;
        if (temp.playerA.User_Id == id)
        {
            return true;
        }
        return false;
    }
}
