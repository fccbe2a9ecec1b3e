namespace elbeRo.Statemachine.Actions.UI
{
    using elbeRo.UI.Menu;
    using UnityEngine;

    /// <summary>
    ///   Activates the menu of the MenuManager with the name menuName, deactivating the current one
    /// </summary>
    [AddComponentMenu("UI/Activate Menu")]
    public sealed class ActivateMenu : AbstractMenuAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            MonoBehaviourSingleton<MenuManager>.Instance.ActivateMenu(this.menuName);
        }
    }
}
