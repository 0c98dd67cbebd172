/*
 * Menu scene that plays menu music on load and can open a quit panel. QuitPanel and Resume toggle
 * the panel together with every collider in cols, so menu buttons cannot be hit while the panel
 * shows. initDone registers the static instance and hides the panel.
 */
using UnityEngine;
using AlmeVik;

public class MainScene : Scene {

    public static MainScene instance;
    public Collider2D[] cols;
    int counter;
    public GameObject quitPanel;

	protected override void initDone()
    {
        instance = this;
        quitPanel.SetActive(false);
	}

    public override void OnSceneLoaded()
    {
        SoundController.instance.PlayMenuBackGround();
    }

    public override void OnAnimatedInStart()
    {
    }

    public override void OnAnimatedInEnd()
    {
    }

    public override void OnAnimatedOutStart()
    {
    }

    public override void OnAnimatedOutEnd()
    {
    }

    void SetCollider(bool enable)
    {
        counter = 0;
        while (counter < cols.Length)
        {
            cols[counter].enabled = enable;
            counter++;
        }
    }


    public void QuitPanel()
    {
        SetCollider(false);
        quitPanel.SetActive(true);
    }

    public void Resume()
    {
        SetCollider(true);
        quitPanel.SetActive(false);
    }

    /// <summary>
    /// The body is empty, so the back action does nothing on this scene.
    /// </summary>
    public override void BackButton()
    {
       
    }
}
