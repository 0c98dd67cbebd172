/*
 * Runs a sorting round in which each PickableItem child is dragged onto one of four colour boxes,
 * and tracks which items remain. OnSceneLoaded restores the items, decorations and NPC, and
 * OnAnimatedInEnd pulses a random remaining item as a hint. Items call Hint when pressed and
 * Checking on a correct drop. Checking removes the item, and once none remain, WinCoroutine plays
 * the win sequence. Depending on NumController, that sequence then loads next1 through
 * LoadingScene or, once, shows the end menus when a connection is reported.
 */
using UnityEngine;
using System.Collections;
using AlmeVik;
using System.Collections.Generic;

public class ClassificationScene : Scene {
    /// <summary>
    /// Every PickableItem under this scene, inactive ones included; filled once in initDone and not
    /// changed afterward.
    /// </summary>
    IAnimate[] itemArray;
    /// <summary>
    /// Items not yet sorted this round; rebuilt from itemArray on each load and shrunk by Checking.
    /// </summary>
    private List<IAnimate> itemList = new List<IAnimate>();
    public Scene current1;
    public Scene next1;

    public ItemBox redBox;
    public ItemBox blueBox;
    public ItemBox cyanBox;
    public ItemBox purpleBox;

    PickableItem refPick;

    /// <summary>
    /// Shared loop index for every loop here; each loop resets it first and none yields mid-loop,
    /// so the coroutine never sees another method's value partway through.
    /// </summary>
    int counter;
    /// <summary>
    /// NPC position as placed in the scene, captured in initDone; the win walk ends here, while
    /// each load puts the NPC back at npcStartPosition.
    /// </summary>
    Vector3 targetPosition;

    public ClearItem[] clears;

    public GameObject[] notNeed;

    public GameObject particle;

    public Transform npc;
    public Vector3 npcStartPosition;

    public GameObject menu1;
    public GameObject menu2;
    public bool isEnd;

    private bool showEndOnce = true;
    TestConnect Connect;

    protected override void initDone()
    {
        base.initDone();

        // Passing true includes inactive children, so items hidden in a previous round are still
        // found.
        itemArray = GetComponentsInChildren<PickableItem>(true);

        targetPosition = npc.position;
    }

    public override void OnSceneLoaded()
    {
        itemList.Clear();
        itemList.AddRange(itemArray);

        counter = 0;
        while (counter < itemList.Count)
        {
            (itemArray[counter] as PickableItem).reset();
            counter++;
        }

        counter = 0;
        while (counter < clears.Length)
        {
            clears[counter].reset();
            counter++;
        }

        counter = 0;
        while (counter < notNeed.Length)
        {
            notNeed[counter].SetActive(true);
            counter++;
        }

        particle.SetActive(false);

        npc.position = npcStartPosition;

        SoundController.instance.PlayGameBackGround();

        // End menus may still be open from a previous win; they are hidden so a fresh round starts
        // without them.
        if ((menu1 != null) && (menu1.activeSelf == true))
            menu1.SetActive(false);
        if ((menu2 != null) && (menu2.activeSelf == true))
            menu2.SetActive(false);
    }

    public override void OnAnimatedInStart()
    {
    }

    public override void OnAnimatedInEnd()
    {
        HintNewItem();
    }

    public override void OnAnimatedOutStart()
    {
    }

    public override void OnAnimatedOutEnd()
    {
    }



    public void Hint(Classification_Type type)
    {
        // Any item still pulsing stops first, so only the matching box pulses while an item is
        // held.
        counter = 0;
        while (counter < itemList.Count)
        {
            refPick = itemList[counter] as PickableItem;
            if (refPick.isAnimating == true)
                refPick.StopAnimate();

            counter++;
        }

        switch (type)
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
            blueBox.StopAnimate();
        if (redBox != null)
            redBox.StopAnimate();
        if (cyanBox != null)
            cyanBox.StopAnimate();
        if (purpleBox != null)
            purpleBox.StopAnimate();
    }

    public void Checking(PickableItem item)
    {
        itemList.Remove(item);
        // Box hints are cleared before either the win sequence or the next item hint begins.
        RemoveHint();

        Debug.Log(itemList.Count);

        if (itemList.Count == 0)
        {
            Debug.Log("win");
            StartCoroutine(WinCoroutine());
        }
        else
        {
            HintNewItem();
        }
    }

    public void HintNewItem()
    {
        // Random.Range with ints excludes the upper bound, so with three items left the index is
        // 0, 1 or 2.
        counter = UnityEngine.Random.Range(0, itemList.Count);
        refPick = itemList[counter] as PickableItem;
        refPick.StartAnimate();
    }

    IEnumerator WinCoroutine()
    {
        // Touch stays off for the whole win sequence and is turned back on at the end of every
        // branch.
        TouchHandle.instance.activeMouse(false);
        SoundController.instance.PlayWinBackGround();
        SoundController.instance.PlaySuccessSfx();

        counter = 0;
        while(counter < clears.Length)
        {
            clears[counter].SetClear();
            counter+=1;
        }

        counter = 0;
        while(counter < notNeed.Length)
        {
            notNeed[counter].SetActive(false);
            counter+=1;
        }

        particle.SetActive(true);

        while(true)
        {
            // The walk ends once the NPC's x is within 0.05 of zero, then it snaps to
            // targetPosition; at 60 fps each frame moves it 15/60 = 0.25 units.
            if(Mathf.Abs( npc.position.x) < 0.05f)
            {
                npc.position = targetPosition;
                break;
            }
            npc.position = Vector3.MoveTowards(npc.position, targetPosition, 15 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        // checkNum is false only when num is 2. Starting from num 0, the wins at 0 and 1 load
        // next1 and raise num; the win at 2 takes the else branch and raises num to 3; later wins
        // load next1 again.
        if(NumController.checkNum())
        {
            MyAdsManager.HideBanner();
            GameObject.Find("Main Camera").GetComponent<FullScreen>().EnableBanner = false;
            yield return new WaitForSeconds(1);
            NumController.setNum();
            // LoadingLevel stores next1 on the loading scene, and the switch then shows the
            // loading scene, which moves on to next1 when its intro animation ends.
            LoadingScene.instance.LoadingLevel(LoadLevelType.Long, next1);
            SceneHandle.instance.Animating(LoadingScene.instance, current1);
        }
        else if (showEndOnce == true)
        {    
            NumController.setNum();
            showEndOnce = false;
            Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
            // Banner hiding and the end menus happen only when the TestConnect on LoadAdsApp
            // reports Connected; otherwise the round just ends with touch re-enabled.
            if (Connect.Connected)
            {
                MyAdsManager.HideBanner();
                GameObject.Find("Main Camera").GetComponent<FullScreen>().EnableBanner = false;
                menu1.SetActive(true);
                menu2.SetActive(true);
            }
        }
        TouchHandle.instance.activeMouse(true);
    }
}
