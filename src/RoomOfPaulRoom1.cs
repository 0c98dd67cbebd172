/*
 * Runs a sorting scene where pickable items are hinted one at a time and checked off until none
 * remain. initDone finds four colored boxes and every item, and OnSceneLoaded refills and resets
 * the working list. After the scene animates in, a random remaining item animates; Hint moves the
 * highlight to the box of a type, and Checking removes an item and hints the next or logs a win.
 */
using UnityEngine;
using UnityEngine.UI;
using AlmeVik;
using System.Collections.Generic;

public class RoomOfPaulRoom1 : Scene
{
    IAnimate[] itemArray;
    IAnimate redBox;
    IAnimate blueBox;
    IAnimate cyanBox;
    IAnimate purpleBox;
    /// <summary>
    /// Items still to be handled; Checking shrinks it and OnSceneLoaded restores it from itemArray.
    /// </summary>
    List<IAnimate> itemList=new List<IAnimate>();
    PickableItem refPick;
    /// <summary>
    /// Shared loop index reused by several methods, so its value is meaningless between calls.
    /// </summary>
    int counter=0;
   
    public RoomOfPaulRoom1()
    {
    }

    protected override void initDone() 
    {
        // Only active boxes are searched, and they are matched by GameObject name; a box with an
        // unmatched name is ignored, and a later duplicate name overwrites an earlier one.
        ItemBox[] boxes = this.GetComponentsInChildren<ItemBox>(false);
        counter = 0;
        while (counter < boxes.Length)
        {
            if (boxes[counter].name == "RED")
            {
                redBox = boxes[counter];
            }
            if (boxes[counter].name == "BLUE")
            {
                blueBox = boxes[counter];
            }
            if (boxes[counter].name == "CYAN")
            {
                cyanBox = boxes[counter];
            }
            if (boxes[counter].name == "PURPLE")
            {
                purpleBox = boxes[counter];
            }
            counter++;
        }
        // Passing true includes inactive items, so hidden items are also tracked and reset.
        itemArray = this.GetComponentsInChildren<PickableItem>(true);
        // Hidden last, so the box search above still sees the active boxes.
        base.initDone();
    }

    public override void OnSceneLoaded()
    {
        itemList.Clear();
        itemList.AddRange(itemArray);
        counter = 0;
        // Right after AddRange, itemList and itemArray have the same length, so the bound fits
        // both.
        while (counter < itemList.Count)
        {
            ((itemArray[counter]) as PickableItem).reset();
            counter++;
        }
    }

    public override void OnAnimatedInStart()
    {

    }

    public override void OnAnimatedInEnd()
    {
        HintNewItem();
    }

    public override void OnAnimatedOutStart ()
    {
    }

    public override void OnAnimatedOutEnd()
    {
    }

    public void Hint(Classification_Type type)
    {
        counter=0;
        while (counter<itemList.Count)
        {
            refPick=(itemList[counter]) as PickableItem;
            if (refPick.isAnimating)
            {
                refPick.StopAnimate();
            }
            counter++;
        }
        
        // Types other than these four only clear item animations and light no box.
        switch(type)
        {
            case Classification_Type.BLUE:

                blueBox.StartAnimate();
                break;
            case Classification_Type.RED:
                redBox.StartAnimate();
                break;
            case Classification_Type.CYAN:
                cyanBox.StartAnimate();
                break;
            case Classification_Type.PURPLE:
                purpleBox.StartAnimate();
                break;
        }
        
    }

    public void RemoveHint()
    {
        if (blueBox != null)
        {
            blueBox.StopAnimate();
        }
        if (redBox != null)
        {
            redBox.StopAnimate();
        }
        if (cyanBox != null)
        {
            cyanBox.StopAnimate();
        }
        if (purpleBox != null)
        {
            purpleBox.StopAnimate();
        }
    }

    public void Checking(PickableItem item)
    {
        // Removing an item not in the list leaves it unchanged.
        itemList.Remove(item);
        RemoveHint();
        if (itemList.Count == 0)
        {
            Debug.Log("win");
        }
        else
        {
            HintNewItem();
        }
     
    }

    public void HintNewItem()
    {
        // The integer Range excludes its maximum, so with 3 items the index is 0, 1 or 2; the list
        // must be non-empty.
        counter = UnityEngine.Random.Range(0, itemList.Count);
        refPick=(itemList[counter]) as PickableItem;
        refPick.StartAnimate();
    }
}
