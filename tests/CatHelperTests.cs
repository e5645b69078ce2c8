/*
 * Checks catHelper's pure functions: grid coordinates from a stage's size, one step along a
 * direction, the rotation for a direction and the title bands for a level.
 */
using UnityEngine;
using Xunit;

public class CatHelperTests
{
    [Fact]
    public void GridIsCentredAndRowZeroIsTheTop()
    {
        // Three columns and two rows with Size 100 and Offer 10.
        var grade = new BattleData.StageInfo { stage = new BattleData.stage { Max_X = 3, Max_Y = 2, Size = 100, Offer = 10 } };
        Vector2[,] grid = catHelper.CreateNxN(grade);
        // Columns are 80 apart and centred on x = 0.
        Assert.Equal(new[] { -80f, 0f, 80f }, new[] { grid[0, 0].x, grid[1, 0].x, grid[2, 0].x });
        Assert.Equal(40f, grid[0, 0].y);
        // Rows sit at +40 and -40, so row 0 is the top one.
        Assert.Equal(-40f, grid[0, 1].y);
    }

    [Theory]
    [InlineData(1, 0, 80, 0)]
    [InlineData(-1, 0, -80, 0)]
    [InlineData(0, 1, 0, -80)]
    [InlineData(0, -1, 0, 80)]
    public void NextPositionFollowsTheDirectionWithRowsGoingDown(int dx, int dy, float x, float y)
    {
        // A step of 80 from the origin: x follows Direction_X, while Direction_Y = 1 moves down to
        // y = -80.
        Assert.Equal(new Vector2(x, y), catHelper.GetNextPos(new Vector2(dx, dy), Vector2.zero, 80));
    }

    [Fact]
    public void AnUnknownDirectionGivesTheOrigin()
    {
        // A diagonal direction gives the origin, not the start position (5, 5).
        Assert.Equal(Vector2.zero, catHelper.GetNextPos(new Vector2(1, 1), new Vector2(5, 5), 80));
        // Only unit directions get a rotation; (2, 0) gives zero, while (1, 0) turns -90 degrees
        // about z.
        Assert.Equal(Vector3.zero, catHelper.getrote(new Vector2(2, 0)));
        Assert.Equal(new Vector3(0, 0, -90), catHelper.getrote(new Vector2(1, 0)));
    }

    [Fact]
    public void TitleBandsOfIndexAndNameAgree()
    {
        // Level 30 is in band 3.
        Assert.Equal(3, catHelper.getTitleIndex(30));
        // 30 and 34 share a title, 57 and 58 do not, and level 60 gives band 0 again.
        Assert.Equal(catHelper.getTitle(30), catHelper.getTitle(34));
        Assert.NotEqual(catHelper.getTitle(57), catHelper.getTitle(58));
        Assert.Equal(0, catHelper.getTitleIndex(60));
    }
}
