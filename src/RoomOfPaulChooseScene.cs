/*
 * Choice scene that plays its own music on load and, once its intro ends, pulses one random group
 * as a hint.
 */
using UnityEngine;
using AlmeVik;

public class RoomOfPaulChooseScene : Scene {

    public GroupAnimate[] group;
    int random;

    public override void OnSceneLoaded()
    {
        SoundController.instance.PlayChoosePaulBackGround();
    }

    public override void OnAnimatedInStart()
    {
    }

    public override void OnAnimatedInEnd()
    {
        // Integer Range excludes the upper bound, so every index of group can be chosen.
        random = UnityEngine.Random.Range(0, group.Length);
        group[random].StartAnimate();
    }

    public override void OnAnimatedOutStart()
    {
    }

    public override void OnAnimatedOutEnd()
    {
    }
}
