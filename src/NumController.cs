/*
 * Static counter shared by all scenes; checkNum is false only while num equals 2.
 */
using UnityEngine;

public class NumController : MonoBehaviour {
	
    public static int num = 0;
    public static bool checkNum()
    {
        if (num != 2)
            return true;
        else
            return false;
    }
    public static void setNum()
    {
        num++;
    }
}
