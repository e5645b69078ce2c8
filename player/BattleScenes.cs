// The start's loading and battle scenes (see Scenes.cs).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LoadingScene()
    {
        Add<LoadingUI>("LoadingUI");
        Add<Camera>("Camera");
        Overlays();
    }

    static void BattleHold()
    {
        Add<Camera>("Camera");
        BattleCanvas canvas = Add<BattleCanvas>("BattleCanvas");
        BattleUIManager ui = Add<BattleUIManager>("BattleUIManager");
        Add<BattleMsger>("BattleMsger");
        Overlays();
        // The tiles, damage numbers and turn banner are prefabs (assets, not objects of the scene); a
        // tile's number and bristling show only while it is lit.
        GameObject cat = Resources.Load<GameObject>("Battle/cat");
        cat.transform.Find("Num").gameObject.SetActive(false);
        cat.transform.Find("RotaForm/CatZhaMao").gameObject.SetActive(false);
        Set(canvas, "cat", cat);
        Set(canvas, "DamLabs", Resources.Load<GameObject>("Battle/DamLabs"));
        Set(ui, "fabSwichRound", Resources.Load<GameObject>("Battle/fabSwichRound"));
        // The attack effects, each holding its particles, show when a big cat attacks.
        Nest(canvas, canvas.transform, false, "effers");
        // The end-of-battle notice starts hidden; OverBattle shows it.
        Host.CreateBlank("noticeType0", Host.CreateBlank("noticePanel", ui.transform).transform).SetActive(false);
        // The settlement: its panel holds its texts and buttons, the level change (background2) its
        // crowns and titles.
        Battlement end = Add<Battlement>("battlement", ui.transform);
        Nest(end, end.transform, true, "battlementPannel", "backGround");
        Nest(end, end.battlementPannel.transform, true, "back1", "back2", "lab_name", "lab_exp", "lab_coin", "btnOk", "goldDouble",
            "goldDoubleUp", "goldDoubleDown", "Lv", "chengHao", "expSlider", "btnBaoXiang");
        Nest(end, end.battlementPannel.transform, false, "victory_001", "background2");
        Nest(end, end.background2.transform, true, "BG", "BG2", "Huang", "Tip", "Group");
        foreach (GameObject effect in new[] { canvas.effers[0], canvas.effers[1], end.victory_001 })
        {
            Host.CreateBlank("particles", effect.transform);
        }
    }

    /// <summary>
    /// Puts the objects of a component's fields under parent (an array field gets two), as a prefab
    /// nests them.
    /// </summary>
    static void Nest(Component c, Transform parent, bool active, params string[] fields)
    {
        foreach (string name in fields)
        {
            FieldInfo f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            Array items = Array.CreateInstance(type, f.FieldType.IsArray ? 2 : 1);
            for (int i = 0; i < items.Length; i++)
            {
                GameObject g = Host.CreateBlank(f.FieldType.IsArray ? name + "_" + i : name, parent);
                g.SetActive(active);
                items.SetValue(type == typeof(GameObject) ? g : (object)g.GetComponent(type), i);
            }
            f.SetValue(c, f.FieldType.IsArray ? items : items.GetValue(0));
        }
    }
}
