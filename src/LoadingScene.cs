/*
 * A pass-through scene shown between levels. LoadingLevel stores the scene to show next. When the
 * intro animation ends, Loading re-enables touch and calls NextButton to move on. instance is set
 * in initDone so other scenes can reach this scene.
 */
using UnityEngine;
using AlmeVik;

public enum LoadLevelType
{
    Short, Long
};
public class LoadingScene : Scene {


    public Transform progressbar;
    private LoadLevelType type;

    public static LoadingScene instance;

	protected override void initDone () {
        base.initDone();
        instance = this;
	}
	
    public override void OnSceneLoaded()
    {
    }

    public override void OnAnimatedInStart()
    {
        // The bar starts at zero width on each entry.
        progressbar.localScale = new Vector3(0, 1, 1);
    }

    public override void OnAnimatedInEnd()
    {
        time = 0;
        this.Loading();
    }

    public override void OnAnimatedOutStart()
    {
    }

    public override void OnAnimatedOutEnd()
    {
    }

    float time;
    public void SetLoadLevel(int levelNumb, LoadLevelType type)
    {
        this.type = type;
    }
    public void LoadingLevel(LoadLevelType type,Scene next)
    {
        this.type = type;
        this.next = next;

    }
    public void LoadingWin(LoadLevelType type )
    {
        this.type = type;
    }
    public void Loading()
    {
       TouchHandle.instance.activeMouse(true);
        NextButton();
       
    }
}
