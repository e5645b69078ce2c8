public interface ILongRangeSoldier
{
    void ThrowWeapons(int type);
}
