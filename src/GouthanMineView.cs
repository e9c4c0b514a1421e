/*
 * Unity component for the mine scene. Awake builds the controller, which registers its handlers
 * and sends the enter command, and Start connects the UI to that controller. Each frame, a left
 * click raycasts the map-object layer; a hit crater with a visible deposit sends its ids to the
 * local hero's CollectSmoke, unless no mining count is left. The controller drives the progress
 * bar through the coroutine here.
 */
using UnityEngine;
using ClientCommon;
using System.Collections;

public class GouthanMineView : InGame
{
    private GouthanMineController _controller;

    public override IViewController Controller
    {
        get { return _controller; }
        protected set { _controller = value as GouthanMineController; }
    }

    public override void Awake()
    {
        Controller = new GouthanMineController(this);
    }

    protected override void Start()
    {
        base.Start();

        _gameUI.RegisterHandlers(_controller);

        Initialize();
    }

    private void Update()
    {
        //Click mouse
        if (Input.GetMouseButtonDown(0) && _gameUI.GetTouchPanelCount() > 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The mask has only the bit for the "MapObject" layer set; the first returned hit is
            // the one used.
            RaycastHit[] hit = Physics.RaycastAll(ray, float.MaxValue, 1 << LayerMask.NameToLayer("MapObject"));

            if(hit.Length > 0)
            {
                if(hit[0].collider.transform.GetChild(0).gameObject.activeSelf)
                {
                    // A count of zero or less shows a toast and blocks the dig.
                    if(Config.instance.GameConfig.GouthanMineMiningCount <= 0)
                    {
                        _gameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_146"], 0, ToastPosition.Top);
                        return;
                    }

                    CPlayerObject ownerHero = _controller.FindHero(_controller.PlayerId);
                    // Only craters with an active deposit get this far, and the controller renamed
                    // those with an instance suffix: "Crater_0003_12345" yields arrangement 3 and
                    // instance 12345.
                    ownerHero.CollectSmoke(hit[0].collider.transform
                        , int.Parse(hit[0].collider.name.Split('_')[1])
                        , long.Parse(hit[0].collider.name.Split('_')[2]));
                }
            }
        }
    }

    public void Initialize()
    {
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.InitializeCharacterInfo();
        _gameUI.ShowQuestInfo(false);
        
        _gameUI.ShowAutoPlayerButton(true);

        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.GouthanMine);
    }

    public void DisplayMiningProgress(float progress)
    {
        _gameUI.DisplayGouthanMineMiningProgress(progress);
    }

    public void ClearMiningProgress()
    {
        _gameUI.ClearGouthanMineMiningProgress();
        
        // Stops every coroutine on this view, including a running MiningProgress.
        StopAllCoroutines();
    }

    public void UpdateMiningCount()
    {
        _gameUI.UpdateGouthanMineMiningCount();
    }

    public void StartMiningProgress(float duration)
    {
        StartCoroutine(MiningProgress(duration));
    }

    private IEnumerator MiningProgress(float duration)
    {
        // The fraction t/duration rises from near zero toward 1 once per frame. With an 11-second
        // duration, 5.5 seconds in the bar shows 0.5. The bar clears itself once t reaches the
        // duration.
        float t = 0.001f;
        while (t < duration)
        {
            DisplayMiningProgress(t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        ClearMiningProgress();
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_GouthanMine", true);

    }   
}
