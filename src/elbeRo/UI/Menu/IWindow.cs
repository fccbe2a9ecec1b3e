/*
 * A menu window that raises events when activation or deactivation completes, with a pending flag
 * and a backing Unity Object.
 */
using System;
using UnityEngine;

namespace elbeRo.UI.Menu
{
  public interface IWindow
  {
    event Action<IWindow> OnActivationCompleted;
    event Action<IWindow> OnDeactivationCompleted;

    bool IsPending { get; }
    UnityEngine.Object Object { get; }
  }
}
