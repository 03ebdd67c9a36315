/*
 * Tracks whether the application is in the foreground by subscribing to the App's Activated and
 * Deactivated events when constructed.
 */
using System;

namespace Solridex.InScribe;
public class ApplicationState
{
    public bool IsActive { get; set; }
    public ApplicationState(App application)
    {
        application.Activated += this.application_Activated;
        application.Deactivated += this.application_Deactivated;
    }

    private void application_Deactivated(object sender, EventArgs e)
    {
        IsActive = false;
        // Losing activation also dismisses any open key tips so they do not linger.
        System.Windows.Controls.KeyTipService.DismissKeyTips();
    }

    private void application_Activated(object sender, EventArgs e)
    {
        IsActive = true;
    }
}
