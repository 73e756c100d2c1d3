/// <summary>
/// One plant level: its suns a second, its prices and the coin sprites its pop-ups use.
/// </summary>
public class st_pet
{
    public string name;
    public float coin;
    public float price;
    public float price_diamond;
    public int stage;
    public int coin_index1;
    public int coin_index2;
}

/// <summary>
/// The plant levels 0 to 19, 6 a floor; 19 is the final level, sold for a star.
/// </summary>
public class st_petTable
{
    static string[] NAMES = {
        "Seed", "Sprout", "Seedling", "Clover", "Fern", "Tulip",
        "Daisy", "Lily", "Rose", "Orchid", "Lotus", "Sunflower",
        "Cactus", "Bamboo", "Bonsai", "Palm", "Oak", "Cherry Tree",
        "Golden Tree", "Sun Tree" };
    static float[] COIN = { 1, 3, 8, 20, 50, 120, 300, 750, 1800, 4500, 11000, 27000,
        65000, 160000, 400000, 1000000, 2500000, 6000000, 15000000, 40000000 };
    static float[] PRICE = { 100, 400, 1600, 6500, 26000, 100000, 420000, 1700000, 6800000, 27000000,
        110000000, 440000000, 1800000000, 7000000000, 28000000000, 110000000000, 450000000000,
        1800000000000, 7200000000000, 29000000000000 };
    static float[] PRICE_DIAMOND = { 5, 10, 20, 35, 50, 80, 120, 170, 230, 300,
        380, 470, 570, 680, 800, 950, 1100, 1300, 1500, 1800 };

    public static st_pet getst_petByID(int id)
    {
        st_pet row = new st_pet();
        row.name = NAMES[id];
        row.coin = COIN[id];
        row.price = PRICE[id];
        row.price_diamond = PRICE_DIAMOND[id];
        row.stage = id / 6;
        row.coin_index1 = id / 6;
        row.coin_index2 = id / 6 + 1;
        return row;
    }
}
