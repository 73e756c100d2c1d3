/*
 * Static game data. MY_PETS holds the saved count of pets at each of 30 levels, and SPEED caches
 * the total income per second. Helpers format coin amounts and count pets per stage. The static
 * constructor builds MY_PETS and computes SPEED before the class is first used.
 */
using UnityEngine;

public class MyGameData
{

    //frist time init data
    public static SuperArrayInt MY_PETS;

    static MyGameData()
    {
        MY_PETS = new SuperArrayInt(30, 0,"a1ag22a");



        UpdateSPEED(0);
    }
    public static void DebugLog()
    {
    }


    public static float SPEED;
    /// <summary>
    /// Sums count times the table's coin rate for each level with a positive count: 3 pets earning
    /// 1 each and 2 earning 5 each give 13.
    /// </summary>
    public static float GetSPEED()
    {
        float speed = 0;
        for (int i = 0; i < MY_PETS.N; i++)
        {
            if (MY_PETS.NUM[i] > 0)
            {
                speed += MY_PETS.NUM[i] * st_petTable.getst_petByID(i).coin;
            }
        }
        return speed;
    }

    /// <summary>
    /// An f of 0 means recompute from MY_PETS, and any other value is added to the cached speed.
    /// The speed label is refreshed only once GamePlay.I exists.
    /// </summary>
    public static void UpdateSPEED(float f = 0)
    {
        if(f == 0)
        {
            SPEED = GetSPEED();
        }
        else
        {
            SPEED += f;
        }

        
        if (GamePlay.I != null)
        {
            GamePlay.I.UpdateViewSpeed();
        }

    }

    public static string COINtoTEXT(float coin)
    {
        // The thresholds are strict, so 1000 prints as "1000" while 1500 prints as "1.5 K".
        if (coin > 1000000000000)
        {
            return (coin / 1000000000000.0f).ToString("0.0") + " Tri";
        }
        if (coin > 1000000000)
        {
            return (coin / 1000000000.0f).ToString("0.0") + " Bi";
        }
        if (coin > 1000000)
        {
            return (coin / 1000000.0f).ToString("0.0") + " Mi";
        }
        if (coin > 1000)
        {
            return (coin / 1000.0f).ToString("0.0") + " K";
        }

        return coin.ToString();
    }

    public static int GetNumberPetInStage(int index)
    {
        // Stage 0 counts boxes plus the pets recorded for map 0 in Map.MAPS_COUNT. Any other index
        // returns the MY_PETS count at that same index.
        if (index == 0)
        {
            return BoxManager.I.NUM_BOX + Map.I.MAPS_COUNT[0];
        }

        return MY_PETS.Get(index);
    }

    public static int GetNumberPetInStage_Firsttime(int inc)
    {
        int value = 0;
        for (int i = 0; i < 6; i++)
        {
            // A negative saved count is reset to 0 before it is added in.
            if (MY_PETS.Get(i) < 0)
                MY_PETS.SetAndSave(i, 0);
            value += MY_PETS.Get(i);
        }

        return BoxManager.I.NUM_BOX + value;
    }

    public static int GetMaxLevel()
    {
        // Scans from the top level down. When no level has pets it returns 0, the same result as
        // owning only level 0.
        for (int i = MY_PETS.N-1; i >=0  ; i--)
        {
            if (MY_PETS.Get(i) > 0)
            {
                return i;
            }
        }
            return 0;
        
    }

}
