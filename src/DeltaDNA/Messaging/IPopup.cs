/*
 * Describes a popup's lifecycle: Prepare takes a configuration dictionary, then Show and Close
 * follow, with events before and after these steps. OnDismiss and OnAction take the PopupEventArgs
 * that the Dismiss and Action events carry.
 */
using System;
using System.Collections.Generic;

namespace DeltaDNA.Messaging
{
    public interface IPopup
    {
        event EventHandler BeforePrepare;
        event EventHandler AfterPrepare;
        event EventHandler BeforeShow;
        event EventHandler BeforeClose;
        event EventHandler AfterClose;
        event EventHandler<PopupEventArgs> Dismiss;
        event EventHandler<PopupEventArgs> Action;
        void Prepare(Dictionary<string, object> configuration);
        void Show();
        void Close();
        void OnDismiss(PopupEventArgs eventArgs);
        void OnAction(PopupEventArgs eventArgs);
    }
}
