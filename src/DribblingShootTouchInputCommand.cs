/*
 * Turns the end of a touch gesture during dribbling into a shot aimed along the on-screen
 * direction arrow, or forces that shot when the dribbling director reports it has finished first.
 * InternalExecute_pv hooks both paths: the director's finish callback and the touch detector's end
 * callback. A boolean flag, reset on each execution and set by whichever path runs first, keeps
 * the timeout path from firing a second shot after the touch has already ended.
 */
using UnityEngine;

public class DribblingShootTouchInputCommand : ShootTouchInputCommand {

    #region Fields

    private System.Action timeOutCallback;
    private bool onTimeout;

    #endregion

    public DribblingShootTouchInputCommand() : base() {
    }

    #region Methods

    public static DribblingShootTouchInputCommand Create() {
        return ScriptableObject.CreateInstance<DribblingShootTouchInputCommand>();
    }

    #endregion

    #region BaseCommad

    override protected void InternalExecute_pv() {

        DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
        dribblingDirector.SetOnFinished(OnTimeOut );

        sphereTouchDetector = GameplayComponents.Instance.GetObjectComponent<SphereTouchDetector>(StaticConf.GameComponentsID.SphereTouchDetector);

        // stop ending the gesture with a wait time
        sphereTouchDetector.EndWaitTime = 0;
        sphereTouchDetector.EndCallBack = OnEndCallBack;

        // Cleared after both callbacks are hooked, so a flag left over from an earlier run cannot
        // suppress this run's timeout.
        this.onTimeout = false;
    }

    protected void OnEndCallBack(float spinPosition_x, float spinPosition_y) {

        this.onTimeout = true;

        DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
        dribblingDirector.Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.UNKNOWN;

        InputDirectionViewer inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
        ShootParam shootParam = (ShootParam)this.parameters;
        // Both direction and out_direction take the arrow's current forward vector, and force is
        // fixed at 1, replacing whatever the gesture produced before the base handler finishes the
        // shot.
        shootParam.direction = inputDirectionViewer.Arrow.gameObject.transform.forward;
        shootParam.out_direction = inputDirectionViewer.Arrow.gameObject.transform.forward;
        shootParam.force = 1f;

        base.OnEndCallBack(spinPosition_x, spinPosition_y);
    }

    private void OnTimeOut() {
        if (!this.onTimeout) {
            // With no touch ended yet, the timeout fakes one with fixed spin coordinates (1,
            // -1.5), which also sets the flag, and then shows the timeout stamp.
            OnEndCallBack(1, -1.5f);
            this.onTimeout = true;
            DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
            dribblingDirector.ShowWrongChooseStampMessage("TimeoutDribbling");          
        }
    }

    #endregion


}
