/// <summary>
/// Plain record for one shop row, filled by StaticData from the shop table.
/// </summary>
public class ShopInfo
{
    public int id;

    public float buyGoldsNum;

    public float freeGoldsNum;

    public int buyGoldsPrice;

    public int buyDiamsNum;

    public int freeDiamsNum;

    public int buyDiamsPrice;
}
