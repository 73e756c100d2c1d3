/// <summary>
/// One upgrade: its value at levels 0 to 5 and the price of levels 0 to 4, in gems when is_diamond is 1.
/// </summary>
public class st_shopitem
{
    public string name;
    public int[] value;
    public float[] price;
    public int is_diamond;
}

/// <summary>
/// The upgrades: 0 box delivery seconds, 1 offline hours, 2 the plant level a box can give.
/// </summary>
public class st_shopitemTable
{
    static st_shopitem[] ROWS = {
        new st_shopitem { name = "Fast Delivery", value = new int[] { 10, 9, 8, 7, 6, 5 },
            price = new float[] { 1000, 5000, 25000, 120000, 600000 }, is_diamond = 0 },
        new st_shopitem { name = "Offline Harvest", value = new int[] { 2, 3, 4, 6, 8, 12 },
            price = new float[] { 10, 20, 40, 80, 160 }, is_diamond = 1 },
        new st_shopitem { name = "Better Boxes", value = new int[] { 0, 1, 2, 3, 4, 5 },
            price = new float[] { 5000, 30000, 150000, 800000, 4000000 }, is_diamond = 0 },
    };

    public static st_shopitem getst_shopitemByID(int id)
    {
        return ROWS[id];
    }
}
