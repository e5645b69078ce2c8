/*
 * Fills one leaderboard row from a RankDetail: the rank, "LV:" plus the level, the nickname and a
 * title chosen from the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class E_RankItem : MonoBehaviour {
    public Text lv;
    public Text rank;
    public Text pname;
    public Text title;
    public Image img;

    public Sprite one;
    public Sprite two;
    public Sprite three;

    AppData.RankDetail rankDetail;

    public void InitData(AppData.RankDetail detail)
    {
        rankDetail = detail;
        rank.text      = detail.rank_index.ToString();
        lv.text        = "LV:"+detail.Lv.ToString();
        pname.text     = detail.Nickname;
        title.text     = catHelper.getTitle(detail.Lv);
        // Ranks 1 to 3 get the one, two or three sprite; any other rank hides the image.
        switch (detail.rank_index)
        {
            case 1:
                img.sprite = one;
                break;
            case 2:
                img.sprite = two;
                break;
            case 3:
                img.sprite = three;
                break;
            default:
                img.gameObject.SetActive(false);
                break;
        }


    }
}
