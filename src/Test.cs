/*
 * Declares the four colour types that items and boxes are sorted by.
 */
using UnityEngine;
using AlmeVik;

public enum Classification_Type
{
    RED, BLUE, PURPLE, CYAN
};

public class Test : MonoBehaviour {
	
}
